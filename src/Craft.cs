/*
 * Checks and performs one four-ingredient recipe. ChangeColor compares inventory counts with the
 * required counts, tints each ingredient cell and sets isCraft. When isCraft holds, UpdateCraft
 * adds the result item, takes the ingredients and rechecks. array, count and isGreen each need
 * four entries, and invUI needs one child per slot.
 */
using UnityEngine;
using UnityEngine.UI;


public class Craft : MonoBehaviour
{

    public Inventory inventory;
    [SerializeField]public int[] array;
    [SerializeField]public int[] count;
    [SerializeField]public int itemId;
    [SerializeField]private bool isCraft;
    public GameObject invUI; 
    [SerializeField]public bool[] isGreen;

    
    public void UpdateCraft()
    {
        
        if(isCraft)
        {
            Debug.Log(itemId);
            inventory.AddItem(itemId);
            // Each ingredient lowers its count by one, not by count[i], so an id listed twice is
            // lowered twice.
            for(int i =0; i< 4;i++)
            {
                inventory.itemCount[array[i]]--;
            }
            for(int i = 0; i < 4; i++)
            {
                // Clears the first of 30 slots holding each ingredient. A cleared slot becomes -1,
                // so a repeated id removes a second slot on its next pass.
                for(int j = 0; j < 30 ;j++)
                {
                    
                    if(inventory.itemPos[j] == array[i])
                    {
                        invUI.transform.GetChild(j).GetChild(0).GetComponent<ItemObj>().DestroyItem();
                        inventory.itemPos[j] = -1;
                        inventory.saveItems[j] = -1;
                        break;
                    }
                }
            }
            ChangeColor();
        }

    }

    public void ChangeColor()
    {
        isCraft = true;
        // Starts with every ingredient met, then lets any short one clear its flag. With count[0]
        // = 2 and only one item of that id held, cell 0 turns red and isCraft becomes false.
        for(int i = 0; i< 4 ; i++)
            {
                isGreen[i] =true;
                
            }
      for(int i =0; i< 4;i++)
            {
                
                if(inventory.itemCount[array[i]] < count[i])
                {
                        isCraft = false;
                        isGreen[i] = false;
                }
               
            }
            
                for(int j = 0; j <4; j++)
                {
                    if(isGreen[j])
                    {
                        // Alpha is 100/255, about 0.39, for both tints.
                        transform.GetChild(j).GetComponent<Image>().color = new Color(0, 1, 0, 100 / 255f) ;
                    }
                    else
                    {
                        transform.GetChild(j).GetComponent<Image>().color = new Color(1, 0, 0, 100 / 255f) ;
                    }
                   
                } 
    }

   
    
}
