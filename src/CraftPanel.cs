using UnityEngine;
using UnityEngine.UI;

public class CraftPanel : MonoBehaviour
{
    public GameObject[] recepts;
    int di;
    public Craft upCraft;

    void Start()
    {
        upCraft = GameObject.FindGameObjectWithTag("CraftPad").GetComponent<Craft>();
    }


    /// <summary>
    /// di starts at 0, so the first call hides recipe 0 before showing recipe i.
    /// </summary>
    public void ButtonCraft(int i)
    {
        
        recepts[di].SetActive(false);
        recepts[i].SetActive(true);
        di = i;
        // Looked up each time because FindGameObjectWithTag only returns active objects, and the
        // active recipe changes.
        upCraft = GameObject.FindGameObjectWithTag("CraftPad").GetComponent<Craft>();
        upCraft.ChangeColor();
    }
    public void GetCraft()
    {
        upCraft = GameObject.FindGameObjectWithTag("CraftPad").GetComponent<Craft>();
        upCraft.UpdateCraft();
    }
    

  
}
