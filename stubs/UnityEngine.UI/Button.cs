// Stand-in for UnityEngine.UI's Button: a pointer click runs onClick when interactable, active and enabled.
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class Button : Selectable, IPointerClickHandler
    {
        public class ButtonClickedEvent : UnityEvent { }

        // Runtime listeners only: Instantiate does not copy them (as in the engine).
        [System.NonSerialized] ButtonClickedEvent m_OnClick;

        public ButtonClickedEvent onClick
        {
            get { if (m_OnClick == null) m_OnClick = new ButtonClickedEvent(); return m_OnClick; }
            set { m_OnClick = value; }
        }

        public void OnPointerClick(PointerEventData eventData)
        {
            if (!enabled || !gameObject.activeInHierarchy || !interactable)
                return;
            onClick.Invoke();
        }
    }
}
