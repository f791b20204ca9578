using System.Globalization;
using UnityEngine;

/// <summary>
/// Shows a value on its UILabel, and a number on its UISlider where it has one (volume bars,
/// bonus meters).
/// </summary>
public class ValueEditScript : MonoBehaviour
{
    object firstValue;

    public void SetValue(object value)
    {
        if (firstValue == null)
            firstValue = value;

        UILabel label = GetComponent<UILabel>();
        if (label != null)
            label.text = System.Convert.ToString(value, CultureInfo.InvariantCulture);

        UISlider slider = GetComponent<UISlider>();
        if (slider != null && value is float)
            slider.sliderValue = (float)value;
    }

    public void ResetValue()
    {
        if (firstValue != null)
            SetValue(firstValue);
    }
}
