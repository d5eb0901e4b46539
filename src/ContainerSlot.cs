using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

/// <summary>
/// One slot of a Container: shows its item's icon and, for items with durability, how worn it is.
/// A click selects it in its container; dragging it goes through WindowController.
/// </summary>
public class ContainerSlot : MonoBehaviour, IPointerClickHandler, IBeginDragHandler, IDragHandler, IEndDragHandler
{
    public Image icon;
    public Image durability_fill;
    public GameObject highlight;

    /// <summary>
    /// Id 0 is an empty slot.
    /// </summary>
    public IORef io = new IORef();

    public void Set(IORef io)
    {
        this.io = io;
        icon.enabled = io.id != 0;
        durability_fill.enabled = false;
        if (io.id == 0)
            return;
        InteractableObject info = IOCollection.GetInfo(io.id);
        icon.sprite = info.icon;
        if (info.is_equipable && info.equipable_info.has_durability)
        {
            durability_fill.enabled = true;
            durability_fill.fillAmount = io.value / info.equipable_info.max_durability;
        }
    }

    public bool Highlighted
    {
        set { highlight.SetActive(value); }
    }

    public bool Visible
    {
        set { gameObject.SetActive(value); }
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        if (io.id != 0)
            GetComponentInParent<Container>().OnSlotClick(this);
    }

    // Empty slots are not dragged, so a drag always starts and ends in WindowController together.
    public void OnBeginDrag(PointerEventData eventData)
    {
        if (io.id != 0)
            WindowController.Instance.OnStartDrag(this);
    }

    // The engine only sends begin and end drag to an object that handles drag; WindowController
    // moves the dragged copy itself.
    public void OnDrag(PointerEventData eventData)
    {
    }

    public void OnEndDrag(PointerEventData eventData)
    {
        if (io.id != 0)
            WindowController.Instance.OnStopDrag();
    }
}
