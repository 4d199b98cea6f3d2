/*
 * Marks a UI area as a place where a card can be dropped and tells the dragged card's Draggable
 * where the pointer is. Entering sets its destination to this zone, and leaving sets it back to
 * the card's origin.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class DropZone : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler
{
    public ZoneType zoneType; //Informs game rules about whether destination is valid

    #region IPointerEnterHandler implementation
    public void OnPointerEnter(PointerEventData eventData)
    {
        // Pointer movement with nothing being dragged is ignored.
        if (eventData.pointerDrag == null)
        {
            return;
        }
        var draggableItem = eventData.pointerDrag.GetComponent<Draggable>();

        if (draggableItem != null)
        {
            draggableItem.destinationTransform = transform;
        }
    }
    #endregion

    #region IPointerExitHandler implementation
    public void OnPointerExit(PointerEventData eventData)
    {
        if (eventData.pointerDrag == null)
        {
            return;
        }
        var draggableItem = eventData.pointerDrag.GetComponent<Draggable>();

        if (draggableItem != null)
        {
            draggableItem.destinationTransform = draggableItem.originTransform;
        }
    }
    #endregion
}
