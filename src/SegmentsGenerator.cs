/*
 * Keeps the list of segment categories and which one the player is in. Reset and InitCategories
 * both set CurrentPlayerCategory to the entry at CurrentCategoryIndex.
 */
using UnityEngine;

[System.Serializable]
public class SegmentCategory
{
    public string Name;
}

public class SegmentsGenerator : MonoBehaviour
{
    static SegmentsGenerator instance;

    public static SegmentsGenerator Instance
    {
        get
        {
            if (instance == null && GameObject.Find("SegmentsGenerator") != null)
            {
                instance = GameObject.Find("SegmentsGenerator").GetComponent<SegmentsGenerator>();
            }
            return instance;
        }
    }

    public SegmentCategory[] SegmentCategories;
    public int CurrentCategoryIndex;
    public SegmentCategory CurrentPlayerCategory;
    public GameObject pagodaStartSegment;

    // Generation restarts at CurrentCategoryIndex.
    public void Reset()
    {
        // CurrentCategoryIndex must lie within SegmentCategories; the category object is shared by
        // reference, not copied.
        CurrentPlayerCategory = SegmentCategories[CurrentCategoryIndex];
    }

    public void InitCategories()
    {
        Reset();
    }
}
