/*
 * Switches the visible recipe panel and forwards color checks and craft requests to the Craft
 * component found by the CraftPad tag.
 */
using UnityEngine;
using UnityEngine.UI;

public class CraftPanel : MonoBehaviour
{
    public GameObject[] recepts;
    int shownRecipe;
    public Craft upCraft;

    void Start()
    {
        upCraft = GameObject.FindGameObjectWithTag("CraftPad").GetComponent<Craft>();
    }


    /// <summary>
    /// shownRecipe starts at 0, so the first call hides recipe 0 before showing recipe i.
    /// </summary>
    public void ButtonCraft(int i)
    {
        
        recepts[shownRecipe].SetActive(false);
        recepts[i].SetActive(true);
        shownRecipe = i;
        // FindGameObjectWithTag returns only active objects, so this lookup after the switch can
        // only find a pad that is active at this point.
        upCraft = GameObject.FindGameObjectWithTag("CraftPad").GetComponent<Craft>();
        upCraft.ChangeColor();
    }
    public void GetCraft()
    {
        upCraft = GameObject.FindGameObjectWithTag("CraftPad").GetComponent<Craft>();
        upCraft.UpdateCraft();
    }
    

  
}
