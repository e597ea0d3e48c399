/*
 * Highlights a UI slot with its Outline while the pointer is over it, mirroring that state in
 * isSelected. Release and click clear both, so the highlight drops after a click even with the
 * pointer still inside. Start needs an Outline on the same object.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class SlotEffect : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler, IPointerUpHandler, IPointerClickHandler
{
    private Outline outline;
    public bool isSelected;
    private Transform itemChild;

    private void Start() {
        outline = GetComponent<Outline>();
        outline.enabled = false;
    }

    public void OnPointerEnter(PointerEventData eventData){
        outline.enabled = true;
        isSelected = true;
    }
    public void OnPointerExit(PointerEventData eventData){
        outline.enabled = false;
        isSelected = false;
    }
    
    public void OnPointerUp(PointerEventData eventData){
        outline.enabled = false;
        isSelected = false;
    }

    public void OnPointerClick(PointerEventData eventData){
        outline.enabled = false;
        isSelected = false;
    }
}
