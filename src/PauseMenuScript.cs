/*
 * Pauses gameplay and shows the current run's score, distance, coins and multiplier, with options
 * to resume, restart or quit. ShowMenu flags the game as paused, hides the voiceover object, fills
 * in the values, plays the tween and stops the countdown sound; the buttons wait for
 * TweenFinished. Restart and main menu go through the shared popup, whose Yes callback runs
 * ResetRun or GoBackToMainMenu. Resume returns to the previous menu and shows the voiceover object
 * again.
 */
using UnityEngine;
using System;

/// <summary>
/// Pause Menu
/// </summary>
public class PauseMenuScript : Menu
{
//Menu State Boolean
    UITweener PauseMenuTweener;
    bool isOpen = false;

    public UITweener[] AllMenuButtons;

    Vector3 defaultPosition;

    //For Current Run's Score and Coins
	public ValueEditScript thisRunScore;
    public ValueEditScript thisRunDistance;
    public ValueEditScript thisRunCoins;
    public ValueEditScript multiplyer;

    /// <summary>
    /// Hidden when the game is paused; in this class it is shown again only by ResumeClicked.
    /// </summary>
    public GameObject VoiceoverHidePause;

    /// <summary>
    /// Show Debug Informations.
    /// </summary>
    private string DebugInfo = " ";
    protected override void InitializeMenu()
    {
        ID = "PauseMenu";
        //Add Menu to Menus Array...
        if (MenuManager.Instance != null)
        {
            MenuManager.Instance.AddMenu(ID, this);
        }

        NGUITools.SetActive(this.gameObject, false);
        PauseMenuTweener = this.gameObject.GetComponent<UITweener>();

        defaultPosition = this.gameObject.transform.position;
    }
	
	public override void ShowMenu()
	{
        if (DataManager.Instance != null)
        {
            DataManager.Instance.isGamePaused = true;
        }
        
        // The run values are filled in before the tween starts, so the panel slides in already
        // showing them.
        VoiceoverHidePause.SetActive(false);
        SetAllValues();
        
        PauseMenuTweener.Toggle();
		
		isOpen = true;
        PauseMenuTweener.Play(isOpen);
		
        NGUITools.SetActive(this.gameObject, true);

		foreach ( UITweener button in AllMenuButtons)
		{
			button.gameObject.SetActiveRecursively(false);
		}

        // Stops the countdown sound, then plays the menu-open sound.
        SoundsManager.Instance.StopSound(SoundsManager.LevelSoundsEnum.CountDown);
        DataManager.Instance.Play_MenuOpenSound();
    }

    public override void HideMenu()
    {
        this.gameObject.transform.position = defaultPosition;
        PauseMenuTweener.Reset();
		
		foreach ( UITweener button in AllMenuButtons)
		{
            button.Reset();
        }

        NGUITools.SetActive(this.gameObject, false);
    }

    void SetAllValues()
	{
        // Score, distance and coins get group separators. A distance of 1234 shows as 1,234m and a
        // multiplier of 3 shows as 3x.
        thisRunScore.SetValue(string.Format("{0:#,###0}",DataManager.Instance.thisRunScore));
        thisRunDistance.SetValue(string.Format("{0:#,###0}", DataManager.Instance.thisRunDistance) + "m");
        thisRunCoins.SetValue(string.Format("{0:#,###0}", DataManager.Instance.thisRunCoins));
        multiplyer.SetValue(DataManager.Instance.GetMultiplier().ToString() + "x");
	}

    void TweenFinished()
	{
		if (isOpen )
		{
			foreach ( UITweener button in AllMenuButtons)
			{
				button.gameObject.SetActiveRecursively(true);
                button.enabled = true;
                button.Play(true);
			}
		}
	}

    #region Debug Display

    /// <summary>
    /// Display Debug Information...
    /// </summary>
    public override void DrawDebugGUI()
    {
    }

    #endregion

    #region ButtonHandling

    //Main Menu Clicked / Back Button on pause Menu
    void MainMenuClicked()
    {
        if (MenuManager.Instance != null)
        {
            DataManager.Instance.Play_ButtonClickSound();
            DataManager.Instance.isGameWasResumed = false;
            // The exit happens only if Yes is chosen; No passes null, so the popup just closes.
            // isGameWasResumed is cleared beforehand in both cases.
            MenuManager.Instance.popupRef.ShowPopup("Exit Game?", "All data of this run will be\nlost. Do you want to exit?", GoBackToMainMenu, null, PopUpType.YesNo);
        }
    }

    private void GoBackToMainMenu()
    {
        ConsoliAds.Instance.LogScreen("Main Menu Button Clicked");
        EnemiesHandlerScript.Instance.Reset();
        DataManager.Instance.OpenMainMenu();
    }

    //For New Game on pause Menu..
    void NewGameClicked()
    {
        if (MenuManager.Instance != null)
        {
            DataManager.Instance.Play_ButtonClickSound();
            DataManager.Instance.isGameWasResumed = false;

            MenuManager.Instance.popupRef.ShowPopup("Restart Game?", "All data of this run will be\nlost. Do you want to exit?", ResetRun, null, PopUpType.YesNo);
        }
    }

    void ResetRun()
    {
        // Enemies are reset and throwing is disabled for a while before the menu state changes.
        EnemiesHandlerScript.Instance.Reset();
        GameManager.Instance.Player.DisableShurikanThrowForSometime();

        // In the playingTutorial state the tutorial is cancelled and play returns to the HUD;
        // otherwise the state moves to the pre-game boost menu. Background sound resumes in both
        // cases.
        if (GameManager.Instance.currentState.Name == "playingTutorial")
        {
            TutorialManager.Instance.TutorialCancelled();
            MenuManager.Instance.currentMenuState = MenuStates.HUD;
        }
        else
        {
            MenuManager.Instance.currentMenuState = MenuStates.PreGameBoostMenu; 
        }
        DataManager.Instance.Resume_BGSound();
    }

    //Resume Game Menu.
    void ResumeClicked()
    {
        if (MenuManager.Instance != null)
        {
            // Background sound resumes and isGameWasResumed is set before the switch back to the
            // previous menu.
            DataManager.Instance.Resume_BGSound();

            DataManager.Instance.Play_ButtonClickSound();
            DataManager.Instance.isGameWasResumed = true;
            MenuManager.Instance.ShowPreviousMenu();
			VoiceoverHidePause.SetActive(true);
        }
    }
    #endregion
}
