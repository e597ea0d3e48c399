/*
 * Keeps the inventory: slot objects built from a prefab, itemCount indexed by item id, and itemPos
 * and saveItems indexed by slot. AddItem and AddItemNoSave put an item object into the first slot
 * without a child, and only AddItem writes saveItems, which Load.Save persists. InventoryUI and
 * CraftUI toggle the panels and the static ItemObj flags that gate dragging.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;


public class Inventory : MonoBehaviour
{
    public List<GameObject> slots = new List<GameObject>();

    public int slotAmount;
    public GameObject slotParent;
    public GameObject slotPrefab;
    public GameObject invUI;
    public GameObject craftUI;
    public GameObject itemPrefab;
    bool isInvOpen;
    bool isCraftOpen;

    public ItemDatabase itemData;

    /// <summary>
    /// 30 entries cover ItemDatabase ids 0 to 28.
    /// </summary>
    public int[] itemCount;
    public int[] itemPos;

    /// <summary>
    /// Load.Awake allocates this array and fills it with -1.
    /// </summary>
    public int[] saveItems;

    public Craft upCraftUI;
   
    void Awake()
    {

        CreateSlots(slotAmount);
        itemCount = new int[30];
        itemPos = new int[30];
        itemData = GameObject.FindGameObjectWithTag("ItemDatabase").GetComponent<ItemDatabase>();
        // Starting items go through AddItemNoSave, so they stay out of saveItems and Save does not
        // write them. Awake also never reads saveItems.
        AddItemNoSave(18);
        AddItemNoSave(16);
        AddItemNoSave(3);
        AddItemNoSave(22);
        AddItemNoSave(23);
    }

    // Update is called once per frame
    void Update()
    {
        if(Input.GetKeyDown(KeyCode.I))
        {
            InventoryUI();
        }
    }

    void CreateSlots(int slotsAmount)
    { 
        for(int i = 0; i <slotsAmount; i++)
        {
            
            this.slots.Add(Instantiate(slotPrefab));
            this.slots[i].transform.SetParent(slotParent.transform);
            
        }
        
    }
    public void InventoryUI()
    {
        isInvOpen = !isInvOpen;
        invUI.SetActive(isInvOpen);
        ItemObj.isOpenInv = isInvOpen;
    }
    public void CraftUI()
    {
        // Clearing isOpenInv stops ItemObj drags while crafting. Both panels follow isCraftOpen
        // rather than isInvOpen.
        ItemObj.isOpenInv = false;
        isCraftOpen = !isCraftOpen;
        invUI.SetActive(isCraftOpen);
        craftUI.SetActive(isCraftOpen);
        ItemObj.isOpenCraft = isCraftOpen;
        if(isCraftOpen)
        {
            upCraftUI.ChangeColor();
            // Turns off slot effects and item raycasts in the first 30 slots so items cannot be
            // picked while crafting, and the else branch restores both. slots must hold at least
            // 30 entries.
            for(int i = 0; i < 30; i++)
            {
                slots[i].GetComponent<SlotEffect>().enabled = false;
                if(slots[i].transform.childCount != 0)
                    slots[i].transform.GetChild(0).GetComponent<Image>().raycastTarget = false;
            }
        }
        else
        {
          for(int i = 0; i < 30; i++)
            {
                slots[i].GetComponent<SlotEffect>().enabled = true;
                if(slots[i].transform.childCount != 0)
                slots[i].transform.GetChild(0).GetComponent<Image>().raycastTarget = true;
            }
        }
    }
    public void AddItem(int id)
    {
        Item itemToAdd = itemData.GetItemByID(id);
        
        // The count rises even when no slot is free and no object is made.
        itemCount[id] = itemCount[id]+1;
        for(int i = 0; i < slots.Count; i++)
        {
            
            
            if(slots[i].transform.childCount <= 0)
            {
                saveItems[i] = id;
                itemPos[i] = id;
                // The sprite is set on itemPrefab before Instantiate so that the copy carries it.
                itemPrefab.GetComponent<Image>().sprite = itemToAdd.itemSprite;
                GameObject itemOBJ = Instantiate(itemPrefab);
                // The parented child marks the slot as taken for later AddItem calls and for
                // ItemObj swaps.
                itemOBJ.transform.SetParent(slots[i].transform);
                itemOBJ.transform.localPosition = Vector2.zero;
                break;
            }
        }
        
      
    }
    public void AddItemNoSave(int id)
    {
        Item itemToAdd = itemData.GetItemByID(id);
        
        itemCount[id] = itemCount[id]+1;
        for(int i = 0; i < slots.Count; i++)
        {
            if(slots[i].transform.childCount <= 0)
            {
                itemPos[i] = id;
                itemPrefab.GetComponent<Image>().sprite = itemToAdd.itemSprite;
                GameObject itemOBJ = Instantiate(itemPrefab);
                itemOBJ.transform.SetParent(slots[i].transform);
                itemOBJ.transform.localPosition = Vector2.zero;
                
                break;
            }
        }
        
      
    }
}
