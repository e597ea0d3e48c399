/*
 * Lets the player drag an inventory item between slots while the static isOpenInv is true. Start
 * remembers the item's slot as startParent, and dragging lifts the item out of the slot.
 * GetSlotInfo then swaps with an occupied selected slot, moves into an empty one, or destroys the
 * item over the DropItem target. If isOpenCraft is set, it rechecks the craft pad afterwards.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;


public class ItemObj : MonoBehaviour, IDragHandler, IBeginDragHandler, IEndDragHandler, IPointerEnterHandler, IPointerExitHandler, IPointerUpHandler
{

     Transform startParent;
     CanvasGroup canvasGroup;
     PlayerStats player;
     
     public Craft upCraft;
     GameObject dropItem;

     public static bool isOpenCraft;
     public static bool isOpenInv;
     bool isItem;
     public ItemDatabase _itemData;
    // Start is called before the first frame update
    void Start()
    {
        canvasGroup = GetComponent<CanvasGroup>();
        // Start runs after Inventory has parented the new object into its slot, so this is the
        // slot.
        startParent = transform.parent;
        player = GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerStats>();
    }
    public void OnBeginDrag(PointerEventData eventData)
    {
         if(isOpenInv)
        {
            transform.position = eventData.position;
            // Moving to the slot's parent takes the item out of the slot, and turning off
            // blocksRaycasts lets pointer events reach the slots beneath it.
            transform.SetParent(transform.parent.parent);
            canvasGroup.blocksRaycasts = false;
        }
       
    }

    public void OnDrag(PointerEventData eventData)
    {
         if(isOpenInv)
        {
            transform.position = eventData.position;
        }
        
    }

    public void OnEndDrag(PointerEventData eventData)
    {
        if(isOpenInv)
        {
            GetSlotInfo();
            canvasGroup.blocksRaycasts = true;
        }
        
    }

    void GetSlotInfo()
    {
        
        if(isOpenInv)
        {
            dropItem = GameObject.FindGameObjectWithTag("DropItem");
        
        }
      
        GameObject[] spots = GameObject.FindGameObjectsWithTag("Slot");

        foreach (GameObject spot in spots)
        {
           
            // If no slot is selected, startParent stays as it was and the item returns to where it
            // came from.
            if (spot.GetComponent<SlotEffect>().isSelected)
            {
               
                    if(spot.transform.childCount > 0)
                     {
                        
                        // Swap: the occupant moves to this item's slot, and this item takes the
                        // occupant's old slot as its home.
                        ItemObj temp = spot.transform.GetChild(0).GetComponent<ItemObj>();
                        Transform tempTransform = temp.startParent;
                        temp.startParent = startParent;
                        startParent = tempTransform;
                        temp.transform.SetParent(temp.startParent);
                        temp.transform.localPosition = Vector2.zero;

                     }
                     else
                     {
                         startParent = spot.transform;
                     }
               
                break;
            }
        }
     
        
        // dropItem is only assigned when isOpenInv is true, which OnEndDrag checks before calling
        // here. Destroy takes effect at the end of the frame, so the parenting below still runs.
        if(dropItem.GetComponent<SlotEffect>().isSelected)
        {
            startParent = dropItem.transform;
            DestroyItem();
        }

        transform.SetParent(startParent);
        transform.localPosition = Vector2.zero;
        if(isOpenCraft)
        {
            upCraft = GameObject.FindGameObjectWithTag("CraftPad").GetComponent<Craft>();
            upCraft.UpdateCraft();
        }
        
        
    }
    
    public void DestroyItem()
    {
       Destroy(this.gameObject);
    }

     public void OnPointerEnter(PointerEventData eventData)
     {
        isItem = true;
     }
     public void OnPointerExit(PointerEventData eventData)
     {
        isItem = false;
     }
     public void OnPointerUp(PointerEventData eventData)
     {
        isItem = false;
     }
    
}
