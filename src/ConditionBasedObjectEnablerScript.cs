using UnityEngine;

/// <summary>
/// One objectives entry: shows objective [index] with an earned marker and follows it when it
/// changes.
/// </summary>
public class ConditionBasedObjectEnablerScript : MonoBehaviour
{
    public int index;
    public UILabel titleLable;
    public UILabel descriptionLable;
    public GameObject earnedMarker;

    public void SetValue(bool earned, string title, string description)
    {
        titleLable.text = title;
        descriptionLable.text = description;
        earnedMarker.SetActive(earned);
    }

    void Update()
    {
        AchievementMgr objective = DataManager.Instance.GetObjectivesArray()[index];
        if (objective.Earned != earnedMarker.activeSelf || objective.Description != descriptionLable.text)
        {
            SetValue(objective.Earned, titleLable.text, objective.Description);
        }
    }
}
