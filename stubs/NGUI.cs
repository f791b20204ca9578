// Stand-in for NGUI, the UI kit the menus are built with: widgets that hold what they show, tweens
// that run on the engine stand-in's clock, and the slider's change message. Nothing is drawn.
using UnityEngine;

public class UITweener : MonoBehaviour
{
    public float duration = 0.5f;
    float factor;
    bool forward = true;

    // A forward play that reaches its end sends "TweenFinished" to its own object.
    public void Play(bool forward)
    {
        this.forward = forward;
        enabled = true;
    }

    public void Toggle()
    {
        forward = !forward;
        enabled = true;
    }

    public void Reset()
    {
        factor = forward ? 0f : 1f;
    }

    void Update()
    {
        factor += (forward ? 1f : -1f) * Time.deltaTime / duration;
        if (factor >= 1f && forward)
        {
            factor = 1f;
            enabled = false;
            SendMessage("TweenFinished", SendMessageOptions.DontRequireReceiver);
        }
        else if (factor <= 0f && !forward)
        {
            factor = 0f;
            enabled = false;
        }
    }
}

public class UILabel : MonoBehaviour
{
    public string text = "";
    public Color color = Color.white;
}

public class UISprite : MonoBehaviour
{
    public string spriteName = "";
}

public class UIImageButton : MonoBehaviour
{
    public string normalSprite, hoverSprite, pressedSprite;

    public void ResetSprite()
    {
        UISprite sprite = GetComponent<UISprite>();
        if (sprite != null) sprite.spriteName = normalSprite;
    }
}

public class UISlider : MonoBehaviour
{
    float value;
    public GameObject eventReceiver;
    public string functionName = "OnSliderChange";

    // A change sends functionName with the new value to the event receiver.
    public float sliderValue
    {
        get { return value; }
        set
        {
            float clamped = Mathf01(value);
            if (clamped == this.value) return;
            this.value = clamped;
            if (eventReceiver != null) eventReceiver.SendMessage(functionName, clamped, SendMessageOptions.DontRequireReceiver);
        }
    }

    static float Mathf01(float v) { return v < 0f ? 0f : v > 1f ? 1f : v; }
}

public class UIDraggablePanel : MonoBehaviour
{
    public bool repositionClipping;
    public float scrollValue;

    public void SetValue(float value)
    {
        scrollValue = value;
        repositionClipping = false;
    }
}

public class UIGrid : MonoBehaviour
{
    public bool repositionNow;
    public float cellHeight = 100f;

    // Lays the children out in one column.
    public void Reposition()
    {
        repositionNow = false;
        int i = 0;
        foreach (Transform child in transform)
            child.localPosition = new Vector3(0, -cellHeight * i++, child.localPosition.z);
    }

    void Update()
    {
        if (repositionNow) Reposition();
    }
}

public class UIDragPanelContents : MonoBehaviour
{
    public UIDraggablePanel draggablePanel;
}

public class UISpriteAnimation : MonoBehaviour { }

public static class NGUITools
{
    public static void SetActive(GameObject go, bool state)
    {
        go.SetActiveRecursively(state);
    }
}

// A button that switches its target on or off when clicked.
public class UIButtonActivate : MonoBehaviour
{
    public GameObject target;
    public bool state = true;

    void OnClick()
    {
        if (target != null) NGUITools.SetActive(target, state);
    }
}
