using UnityEngine;

/// <summary>
/// Two labels of a store entry: count and price, or text and status.
/// </summary>
public class MultipleDataHandlerScript : MonoBehaviour
{
    public UILabel firstLable;
    public UILabel secondLable;

    public void SetValue(int count, int price)
    {
        firstLable.text = count.ToString();
        secondLable.text = price.ToString();
    }

    public void SetValue(string text, string status)
    {
        firstLable.text = text;
        secondLable.text = status;
    }
}
