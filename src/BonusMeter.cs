/*
 * Holds a bonus meter's fill value, its maximum and a fill streak. Other code reaches it through
 * an instance found by object name in the scene. The streak setter clamps only from above.
 */
using UnityEngine;

public class BonusMeter : MonoBehaviour
{
    static BonusMeter instance;

    public static BonusMeter Instance
    {
        get
        {
            if (instance == null && GameObject.Find("BonusMeter") != null)
            {
                instance = GameObject.Find("BonusMeter").GetComponent<BonusMeter>();
            }
            return instance;
        }
    }

    public int MeterFilledValue;
    public int MeterMaxValue = 100;
    int meterFillStreak;

    // At most 4, as the HUD's streak meter shows.
    public int MeterFillStreak
    {
        get { return meterFillStreak; }
        // Setting 7 stores 4, while a negative value passes through unchanged.
        set { meterFillStreak = System.Math.Min(value, 4); }
    }
}
