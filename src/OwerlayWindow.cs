/*
 * Base for overlay windows. It records the window under the pointer in
 * WindowController.mouse_over_it, raises OnOpen and OnClose from Open and Close, and toggles
 * between them on the protected opened flag.
 */
using UnityEngine.EventSystems;
using UnityEngine;

public class OwerlayWindow : MonoBehaviour,IPointerEnterHandler,IPointerExitHandler
{
    protected bool opened;
    public float width = 260f;

    public event System.Action<OwerlayWindow> OnOpen;
    public event System.Action<OwerlayWindow> OnClose;

    void IPointerExitHandler.OnPointerExit(PointerEventData eventData)
    {
        // Clears only when this window is still recorded, so a late exit does not wipe another
        // window's enter.
        if (WindowController.mouse_over_it == this)
            WindowController.mouse_over_it = null;
    }

    void IPointerEnterHandler.OnPointerEnter(PointerEventData eventData)
    {
        WindowController.mouse_over_it = this;
    }

    public virtual void Close()
    {
        if (OnClose != null)
            OnClose(this);
    }

    public virtual void Open()
    {
        if (OnOpen != null)
            OnOpen(this);
    }
    public virtual void OpenOrClose()
    {
        if (opened)
            Close();
        else
            Open();
    }
}
