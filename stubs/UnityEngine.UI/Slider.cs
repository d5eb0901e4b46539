// Stand-in for UnityEngine.UI's Slider: value kept within minValue..maxValue, onValueChanged on change.
using UnityEngine.Events;

namespace UnityEngine.UI
{
    [RequireComponent(typeof(RectTransform))]
    public class Slider : Selectable
    {
        public class SliderEvent : UnityEvent<float> { }

        public float minValue = 0f;
        public float maxValue = 1f;
        public bool wholeNumbers;
        [SerializeField] float m_Value;
        [System.NonSerialized] SliderEvent m_OnValueChanged;   // runtime listeners: not copied by Instantiate

        public SliderEvent onValueChanged
        {
            get { if (m_OnValueChanged == null) m_OnValueChanged = new SliderEvent(); return m_OnValueChanged; }
            set { m_OnValueChanged = value; }
        }

        public float value
        {
            get { return m_Value; }
            set
            {
                float v = Mathf.Clamp(value, minValue, maxValue);
                if (wholeNumbers)
                    v = Mathf.Round(v);
                if (v == m_Value)
                    return;
                m_Value = v;
                onValueChanged.Invoke(v);
            }
        }
    }
}
