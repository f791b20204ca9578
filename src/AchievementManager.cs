/*
 * Keeps a fixed list of objectives and ties each earned one to one step of StatsManager's
 * multiplier. Awake restores the flags from keys achievement0 to achievement5 and reapplies their
 * steps. SetAchievement changes one flag, adjusts the multiplier, the run list and the HUD
 * message, then rewrites every key.
 */
using System.Collections.Generic;
using UnityEngine;

public class AchievementMgr
{
    public string Description;
    public bool Earned;

    public AchievementMgr(string description)
    {
        Description = description;
    }
}

/// <summary>
/// The objectives. Each earned one adds one to StatsManager's multiplier; Earned is saved.
/// </summary>
public class AchievementManager : MonoBehaviour
{
    static AchievementManager instance;

    /// <summary>
    /// Caches the component found on the object named AchievementManager; while no such object
    /// exists it returns null and searches again on the next call.
    /// </summary>
    public static AchievementManager Instance
    {
        get
        {
            if (instance == null && GameObject.Find("AchievementManager") != null)
            {
                instance = GameObject.Find("AchievementManager").GetComponent<AchievementManager>();
            }
            return instance;
        }
    }

    /// <summary>
    /// The array index is the PlayerPrefs key suffix, so the entry order decides which saved flag
    /// belongs to which objective.
    /// </summary>
    public AchievementMgr[] achievements = new AchievementMgr[]
    {
        new AchievementMgr("Use a  Powerup"),
        new AchievementMgr("Fully Upgrade Golden Helmet Powerup"),
        new AchievementMgr("Fully Upgrade boost Powerup"),
        new AchievementMgr("Fully Upgrade Shadow Form Powerup"),
        new AchievementMgr("Fully Upgrade  Sprint Powerup"),
        new AchievementMgr("Fully Upgrade  Stars Powerup")
    };

    // Earned during the current run.
    public List<AchievementMgr> earnedThisRun = new List<AchievementMgr>();

    void Awake()
    {
        for (int i = 0; i < achievements.Length; i++)
        {
            // Only a stored 1 counts as earned, and missing keys read as 0. Two saved objectives,
            // for example, add 2 to the multiplier.
            if (PlayerPrefs.GetInt("achievement" + i, 0) == 1)
            {
                achievements[i].Earned = true;
                StatsManager.Instance.IncreaseMutiplyer(1);
            }
        }
    }

    public void SetAchievmentCompleted(string description)
    {
        // Matches the exact description, double spaces included; an unknown description does
        // nothing.
        int index = System.Array.FindIndex(achievements, delegate(AchievementMgr item) { return item.Description == description; });
        if (index >= 0)
            SetAchievement(index, true);
    }

    public void SetAchievement(int index, bool earned)
    {
        AchievementMgr achievement = achievements[index];
        // Returns early when the state is unchanged, so repeated calls neither double the
        // multiplier nor save again.
        if (achievement.Earned == earned)
            return;

        achievement.Earned = earned;
        if (earned)
        {
            StatsManager.Instance.IncreaseMutiplyer(1);
            earnedThisRun.Add(achievement);
            // Requires MenuManager.Instance with hudRef set.
            MenuManager.Instance.hudRef.ShowAchievmentMsg(achievement.Description);
        }
        else
        {
            StatsManager.Instance.DecreaseMutiplyer(1);
            earnedThisRun.Remove(achievement);
        }
        UpdateAchievements();
    }

    public void ResetAllAchievementsToUnEarned()
    {
        for (int i = 0; i < achievements.Length; i++)
        {
            // Each earned objective loses its multiplier step and leaves earnedThisRun; unearned
            // ones return early.
            SetAchievement(i, false);
        }
    }

    public void UpdateAchievements()
    {
        for (int i = 0; i < achievements.Length; i++)
        {
            PlayerPrefs.SetInt("achievement" + i, achievements[i].Earned ? 1 : 0);
        }
        PlayerPrefs.Save();
    }
}
