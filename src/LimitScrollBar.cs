using UnityEngine;

/// <summary>
/// An on/off switch on a UISlider: a click snaps it to on or off and reports it through onChange.
/// </summary>
public class LimitScrollBar : MonoBehaviour
{
    public System.Action<bool> onChange;

    public void SetValue(bool value)
    {
        GetComponent<UISlider>().sliderValue = value ? 1f : 0f;
    }

    void OnClick()
    {
        bool value = GetComponent<UISlider>().sliderValue >= 0.5f;
        SetValue(value);
        if (onChange != null)
            onChange(value);
    }
}
