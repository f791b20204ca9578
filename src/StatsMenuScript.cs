/*
 * A Menu subclass that registers itself with MenuManager under "StatsMenu" and starts hidden. Each
 * ShowMenu refills its value fields from StatsManager and then plays the open sound. Back returns
 * through MenuManager.ShowPreviousMenu, which goes to the main menu when this screen sits on top
 * of menuStack.
 */
using UnityEngine;

/// <summary>
/// Stats screen: StatsManager's figures.
/// </summary>
public class StatsMenuScript : Menu
{
    public ValueEditScript highestScore;
    public ValueEditScript longestRun;
    public ValueEditScript totalDistance;
    public ValueEditScript gamesPlayed;
    public ValueEditScript totalCoins;
    public ValueEditScript mostCoins;
    public ValueEditScript totalScores;

    protected override void InitializeMenu()
    {
        // The ID matches the name of MenuStates.StatsMenu, which is how MenuManager.GetMenu finds
        // this screen.
        ID = "StatsMenu";
        if (MenuManager.Instance != null)
        {
            MenuManager.Instance.AddMenu(ID, this);
        }
        NGUITools.SetActive(this.gameObject, false);
    }

    public override void ShowMenu()
    {
        isActive = true;
        NGUITools.SetActive(this.gameObject, true);
        // Values are refreshed on every show, so stats saved by EndGame appear the next time the
        // screen opens.
        SetAllValues();
        DataManager.Instance.Play_MenuOpenSound();
    }

    public override void HideMenu()
    {
        isActive = false;
        NGUITools.SetActive(this.gameObject, false);
    }

    void SetAllValues()
    {
        StatsManager stats = StatsManager.Instance;
        // The format groups thousands with the current culture's separator and keeps at least one
        // digit: 1234567 shows as 1,234,567 and 0 as 0.
        highestScore.SetValue(string.Format("{0:#,###0}", stats.HighestScore));
        longestRun.SetValue(string.Format("{0:#,###0}", stats.LongestRun) + "m");
        totalDistance.SetValue(string.Format("{0:#,###0}", stats.TotalDistanceCovered) + "m");
        gamesPlayed.SetValue(string.Format("{0:#,###0}", stats.TotalGamesPlayed));
        totalCoins.SetValue(string.Format("{0:#,###0}", stats.TotalGoldCoins));
        mostCoins.SetValue(string.Format("{0:#,###0}", stats.MostCoinsPicked));
        totalScores.SetValue(string.Format("{0:#,###0}", stats.TotalScores));
    }

    void BackBtnClicked()
    {
        if (MenuManager.Instance != null)
        {
            DataManager.Instance.Play_ButtonClickSound();
            MenuManager.Instance.ShowPreviousMenu();
        }
    }
}
