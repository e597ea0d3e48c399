/*
 * Turns a click on a quick slot into an action chosen by the name of the sprite on the slot's
 * first child. Placeable items put the shared Building into placement mode with a ChangeCurrent
 * index, offset, grid step and starting rotation, and show the cancel and rotate buttons. Fish and
 * Water raise hunger or thirst by 25 and pass this slot's number to destr.DestroyObject. Pointer
 * handlers set isItem while the cursor is over the panel, so the Update poll acts on the slot
 * under the mouse. Nothing happens while ItemObj.isOpenInv is true or the slot is empty.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class QuickPanel : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler, IPointerUpHandler
{
    [SerializeField] public Building buildObj;
    [SerializeField] public GameObject cancelButton, rotateButton;
    /// <summary>
    /// This slot's number: copied into buildObj._countSlot on every accepted click and handed to
    /// DestroyObject when a Fish or Water is used.
    /// </summary>
    [SerializeField] public int countSLot;
    public DestroyItem destr;
    /// <summary>
    /// Hover flag set by OnPointerEnter; both exit and release clear it.
    /// </summary>
    private bool isItem;

    public PlayerStats player;
    void Update()
    {
        // GetMouseButtonDown is true only in the frame the button goes down, so one press fires
        // one action. childCount is checked first because GetChild(0) needs a child, and that
        // child must carry an Image with a sprite for the name lookup.
        if(Input.GetMouseButtonDown(0) && isItem == true && !ItemObj.isOpenInv && transform.childCount > 0)
        {
            // Set before the switch, so Fish, Water and unmatched sprites also overwrite the
            // builder's slot number.
            buildObj._countSlot = countSLot;
            // Matching is exact and case-sensitive, so Campfire and Bed must keep their capitals;
            // an unlisted name runs no case.
            switch(transform.GetChild(0).GetComponent<Image>().sprite.name)
            {
                // Floors use grid and offset 1 with the -90 X starting rotation most entries use;
                // wood passes index 0.
                case "floor_wood":
                
                    buildObj.isBuilding = true;
                    buildObj.ChangeCurrent(0);
                buildObj.offset = 1f;
                buildObj.gridSize = 1f;
                buildObj.currentRot = new Vector3(-90, 0, 0);
                    cancelButton.SetActive(true);
                    rotateButton.SetActive(true);
                break;
                case "floor_stone":
                
                    buildObj.isBuilding = true;
                    // Same settings as the wood floor; only the ChangeCurrent index differs, 8
                    // here and 7 for iron.
                    buildObj.ChangeCurrent(8);
                buildObj.offset = 1f;
                buildObj.gridSize = 1f;
                buildObj.currentRot = new Vector3(-90, 0, 0);
                    cancelButton.SetActive(true);
                    rotateButton.SetActive(true);
                break;
                case "floor_iron":
                
                    buildObj.isBuilding = true;
                    buildObj.ChangeCurrent(7);
                buildObj.offset = 1f;
                buildObj.gridSize = 1f;
                buildObj.currentRot = new Vector3(-90, 0, 0);
                    cancelButton.SetActive(true);
                    rotateButton.SetActive(true);
                break;
                // Stairs snap to a 2-unit grid; wood uses offset 2.12 while stone and iron use 2.
                case "stairs_wood":
                
                    buildObj.isBuilding = true;
                    buildObj.ChangeCurrent(1);
                    buildObj.offset = 2.12f;
                    buildObj.gridSize = 2f;
                buildObj.currentRot = new Vector3(-90, 0, 0);
                    cancelButton.SetActive(true);
                    rotateButton.SetActive(true);
                break;
                case "stairs_stone":
                
                    buildObj.isBuilding = true;
                    buildObj.ChangeCurrent(10);
                    buildObj.offset = 2f;
                    buildObj.gridSize = 2f;
                buildObj.currentRot = new Vector3(-90, 0, 0);
                    cancelButton.SetActive(true);
                    rotateButton.SetActive(true);
                break;
                case "stairs_iron":
                
                    buildObj.isBuilding = true;
                    buildObj.ChangeCurrent(11);
                    buildObj.offset = 2f;
                    buildObj.gridSize = 2f;
                buildObj.currentRot = new Vector3(-90, 0, 0);
                    cancelButton.SetActive(true);
                    rotateButton.SetActive(true);
                break;
                // Campfire and the three blocks share the half-unit grid; the campfire's offset is
                // 0.643 against 0.68 for blocks.
                case "Campfire":
                
                    buildObj.isBuilding = true;
                    buildObj.ChangeCurrent(3);
                    buildObj.offset = 0.643f;
                    buildObj.gridSize = 0.5f;
                buildObj.currentRot = new Vector3(-90, 0, 0);
                    cancelButton.SetActive(true);
                    rotateButton.SetActive(true);
                break;
                case "block_wood":
                
                    buildObj.isBuilding = true;
                    buildObj.ChangeCurrent(4);
                buildObj.offset = .68f;
                buildObj.gridSize = 0.5f;
                // Among the blocks only block_wood starts unrotated; Bed and bookshelf are the
                // other entries with a zero rotation.
                buildObj.currentRot = new Vector3(0, 0, 0);
                    cancelButton.SetActive(true);
                    rotateButton.SetActive(true);
                break;
                case "block_iron":
                
                    buildObj.isBuilding = true;
                    buildObj.ChangeCurrent(6);
                buildObj.offset = .68f;
                buildObj.gridSize = 0.5f;
                buildObj.currentRot = new Vector3(-90, 0, 0);
                    cancelButton.SetActive(true);
                    rotateButton.SetActive(true);
                break;
                case "block_stone":
                
                    buildObj.isBuilding = true;
                    buildObj.ChangeCurrent(5);
                buildObj.offset = .68f;
                buildObj.gridSize = 0.5f;
                buildObj.currentRot = new Vector3(-90, 0, 0);
                    cancelButton.SetActive(true);
                    rotateButton.SetActive(true);
                break;
                // Bed takes index 9 with a 2-unit grid and offset 2.126.
                case "Bed":
                
                    buildObj.isBuilding = true;
                    buildObj.ChangeCurrent(9);
                    buildObj.offset = 2.126f;
                    buildObj.gridSize = 2f;
                buildObj.currentRot = new Vector3(0, 0, 0);
                    cancelButton.SetActive(true);
                    rotateButton.SetActive(true);
                break;
                // table and bookshelf share offset 1.09 on a 1-unit grid and differ in index, 12
                // and 13, and in rotation.
                case "table":
                
                    buildObj.isBuilding = true;
                    buildObj.ChangeCurrent(12);
                    buildObj.offset = 1.09f;
                    buildObj.gridSize = 1f;
                buildObj.currentRot = new Vector3(-90, 0, 0);
                    cancelButton.SetActive(true);
                    rotateButton.SetActive(true);
                break;
                case "bookshelf":
                    buildObj.isBuilding = true;
                    buildObj.ChangeCurrent(13);
                buildObj.offset = 1.09f;
                buildObj.gridSize = 1f;
                buildObj.currentRot = new Vector3(0, 0, 0);
                    cancelButton.SetActive(true);
                    rotateButton.SetActive(true);
                break;
                // Walls use indices 14 to 16 and doors 17 to 19, in wood, stone, iron order, all
                // with offset and grid 1.
                case "wall_wood":
                
                    buildObj.isBuilding = true;
                    buildObj.ChangeCurrent(14);
                    buildObj.offset = 1f;
                    buildObj.gridSize = 1f;
                buildObj.currentRot = new Vector3(-90, 0, 0);
                    cancelButton.SetActive(true);
                    rotateButton.SetActive(true);
                break;
                case "wall_iron":
                    buildObj.isBuilding = true;
                    buildObj.ChangeCurrent(16);
                buildObj.offset = 1f;
                buildObj.gridSize = 1f;
                buildObj.currentRot = new Vector3(-90, 0, 0);
                    cancelButton.SetActive(true);
                    rotateButton.SetActive(true);
                break;
                case "wall_stone":
                    buildObj.isBuilding = true;
                    buildObj.ChangeCurrent(15);
                    buildObj.offset = 1f;
                    buildObj.gridSize = 1f;
                buildObj.currentRot = new Vector3(-90, 0, 0);
                    cancelButton.SetActive(true);
                    rotateButton.SetActive(true);
                break;
                case "door_wood":
                
                    buildObj.isBuilding = true;
                    buildObj.ChangeCurrent(17);
                buildObj.offset = 1f;
                buildObj.gridSize = 1f;
                buildObj.currentRot = new Vector3(-90, 0, 0);
                    cancelButton.SetActive(true);
                    rotateButton.SetActive(true);
                break;
                case "door_stone":
                
                    buildObj.isBuilding = true;
                    buildObj.ChangeCurrent(18);
                buildObj.offset = 1f;
                buildObj.gridSize = 1f;
                buildObj.currentRot = new Vector3(-90, 0, 0);
                    cancelButton.SetActive(true);
                    rotateButton.SetActive(true);
                break;
                case "door_iron":
                
                    buildObj.isBuilding = true;
                    buildObj.ChangeCurrent(19);
                    buildObj.offset = 1f;
                    buildObj.gridSize = 1f;
                buildObj.currentRot = new Vector3(-90, 0, 0);
                    cancelButton.SetActive(true);
                    rotateButton.SetActive(true);
                break;
                // Windows, indices 20 to 22, differ from doors only by the 1.1 offset.
                case "window_wood":
                
                    buildObj.isBuilding = true;
                    buildObj.ChangeCurrent(20);
                    buildObj.offset = 1.1f;
                    buildObj.gridSize = 1f;
                buildObj.currentRot = new Vector3(-90, 0, 0);
                    cancelButton.SetActive(true);
                    rotateButton.SetActive(true);
                break;
                case "window_stone":
                
                    buildObj.isBuilding = true;
                    buildObj.ChangeCurrent(21);
                    buildObj.offset = 1.1f;
                    buildObj.gridSize = 1f;
                buildObj.currentRot = new Vector3(-90, 0, 0);
                    cancelButton.SetActive(true);
                    rotateButton.SetActive(true);
                break;
                case "window_iron":
                
                    buildObj.isBuilding = true;
                    buildObj.ChangeCurrent(22);
                    buildObj.offset = 1.1f;
                    buildObj.gridSize = 1f;
                buildObj.currentRot = new Vector3(-90, 0, 0);
                    cancelButton.SetActive(true);
                    rotateButton.SetActive(true);
                break;
                // Consumables skip build mode. With maxHungry 100, eating at 90 gives 115, which
                // the slider clamps to 100, and the slot's item goes to DestroyObject.
                case "Fish":
                    player.AddFood(25);
                    destr.DestroyObject(countSLot);
                break;
                // Water mirrors Fish for the thirst meter, also adding 25.
                case "Water":
                    player.AddThirst(25);
                    destr.DestroyObject(countSLot);
                break;
            }
        }
    }
    /// <summary>
    /// Arms the Update poll for this panel.
    /// </summary>
    public void OnPointerEnter(PointerEventData eventData)
    {
        isItem = true;
    }
    public void OnPointerExit(PointerEventData eventData)
    {
        isItem = false;
    }
    /// <summary>
    /// Because release clears the flag, a second click on the same panel needs the pointer to leave
    /// and re-enter first, since Update acts only on the press frame while isItem is true.
    /// </summary>
    public void OnPointerUp(PointerEventData eventData)
    {
        isItem = false;
    }
}
