using System;
using UnityEngine;

/// <summary>
/// A named value with a maximum, such as "hp" or "hunger", optionally shown on a NiceFillBar.
/// A consumable's stats use CurrentValue and MaxValue as the smallest and largest gain.
/// </summary>
[Serializable]
public class Stat
{
    public string name;
    [SerializeField] float current_value;
    [SerializeField] float max_value;

    NiceFillBar slider;

    /// <summary>
    /// Never below zero; the bar animates to the new fraction.
    /// </summary>
    public float CurrentValue
    {
        get { return current_value; }
        set
        {
            current_value = Mathf.Max(value, 0);
            if (slider != null)
                slider.Value = current_value / max_value;
        }
    }

    public float MaxValue
    {
        get { return max_value; }
        set { max_value = value; }
    }

    public NiceFillBar ReferedSlider
    {
        set { slider = value; }
    }

    /// <summary>
    /// Like the setter, but the bar jumps to the value at once.
    /// </summary>
    public void SetCurrentValue(float value)
    {
        current_value = Mathf.Max(value, 0);
        if (slider != null)
            slider.SetValue(current_value / max_value);
    }
}
