// Stand-in for UnityEngine.UI's Slider: value kept within 0..1, onValueChanged on change.
using UnityEngine.Events;

namespace UnityEngine.UI
{
    [RequireComponent(typeof(RectTransform))]
    public class Slider : Selectable
    {
        public class SliderEvent : UnityEvent<float> { }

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
                // The range is fixed at 0..1: Unity's Slider clamps to its minValue and maxValue
                // and can round to whole numbers.
                float v = Mathf.Clamp01(value);
                if (v == m_Value)
                    return;
                m_Value = v;
                onValueChanged.Invoke(v);
            }
        }
    }
}
