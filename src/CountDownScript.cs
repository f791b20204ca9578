using UnityEngine;

/// <summary>
/// Counts 3, 2, 1 on LableRef a second apart, then hides its object and calls
/// CountDownFinishedDelegate. It stops when its object is hidden.
/// </summary>
public class CountDownScript : MonoBehaviour
{
    public delegate void CountDownDelegate();

    public UILabel LableRef;
    public CountDownDelegate CountDownFinishedDelegate;

    int count;

    public void StartCountDown()
    {
        CancelInvoke("CountDownTick");
        count = 3;
        LableRef.text = count.ToString();
        Invoke("CountDownTick", 1f);
    }

    void CountDownTick()
    {
        if (!gameObject.active)
            return;
        count--;
        if (count > 0)
        {
            LableRef.text = count.ToString();
            Invoke("CountDownTick", 1f);
        }
        else
        {
            NGUITools.SetActive(gameObject, false);
            if (CountDownFinishedDelegate != null)
                CountDownFinishedDelegate();
        }
    }
}
