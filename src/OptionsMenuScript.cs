/*
 * Lets the player set music and sound volume and turn the tutorial and friend markers on or off,
 * writing each change straight to DataManager. InitializeMenu registers the menu and hooks the
 * onChange callbacks of the two toggles. ShowMenu loads the current values into the controls,
 * hides the buttons until TweenFinished, and hides the test button when debug GUI is off. HideMenu
 * sends OnClick to both toggles and resets the tweens, then has DataManager check for tutorial
 * cancellation.
 */
using UnityEngine;
using System;

/// <summary>
/// Options Menu script.
/// </summary>
public class OptionsMenuScript : Menu
{
    //Menu State Boolean
    UITweener OptionsMenuTweener;
    bool isOpen = false;

    //All Menu Buttons
    public UITweener[] AllMenuButtons;

    Vector3 defaultPosition;

    #region Value Bar Variables
    //Music Volume Bar..
    public ValueEditScript musicVolumnBar;
    //Sound Volume Bar..
    public ValueEditScript soundVolumnBar;
    public LimitScrollBar tutorialScroll;
    public LimitScrollBar friendsMarkerScroll;

    /// <summary>
    /// Optional; when assigned, ShowMenu hides it if MenuManager's debug GUI is off.
    /// </summary>
    public GameObject TestGUIBtn;
    #endregion

    /// <summary>
    /// Show Debug Informations.
    /// </summary>
    private string DebugInfo = " ";
    
    /// <summary>
    /// Each volume handler ignores its first call and writes to DataManager only from the second
    /// call on.
    /// </summary>
    private bool isMusicGetFirst = true;
    private bool isSoundGetFirst = true;
    protected override void InitializeMenu()
    {
        ID = "OptionsMenu";
        //Add Menu to Menus Array...
        if (MenuManager.Instance != null)
        {
            MenuManager.Instance.AddMenu(ID, this);
        }

        NGUITools.SetActive(this.gameObject, false);
        OptionsMenuTweener = this.gameObject.GetComponent<UITweener>();

        defaultPosition = this.gameObject.transform.position;
        // The toggles report changes through these handlers rather than writing to DataManager
        // themselves.
        tutorialScroll.onChange = OnTutorialChanged;
        friendsMarkerScroll.onChange = OnFriendsMarkerChanged;
    }
	
	public override void ShowMenu()
	{
        OptionsMenuTweener.Toggle();
        
		isOpen = true;
        OptionsMenuTweener.Play(isOpen);
        
        NGUITools.SetActive(this.gameObject, true);

        //Deactivate all buttons untill the menu is completely opened.
        foreach (UITweener button in AllMenuButtons)
		{
            // Buttons stay inactive until TweenFinished reactivates and plays them.
            button.gameObject.SetActiveRecursively(false);
		}

        SetAllValues();
        
        DataManager.Instance.Play_MenuOpenSound();

        if (TestGUIBtn != null)
        {
            if (!MenuManager.Instance.ShowDebugGUI)
            {
                TestGUIBtn.SetActiveRecursively(false);
            }
        }
	}

    public override void HideMenu()
    {
        // DontRequireReceiver means that no error is raised if a toggle has no OnClick method.
        tutorialScroll.gameObject.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
        friendsMarkerScroll.gameObject.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
        this.gameObject.transform.position = defaultPosition;
        OptionsMenuTweener.Reset();
        //Reset All Tweeners
        foreach (UITweener button in AllMenuButtons)
        {
            button.Reset();
        }

        // Runs after the toggles have been messaged, so it sees any change the tutorial toggle
        // made to isTutorialOn.
        DataManager.Instance.CheckIfPlayerCancledTutorial();

        NGUITools.SetActive(this.gameObject, false);
    }

    private void SetAllValues()
    {
        // Controls are refilled from DataManager on every opening.
        musicVolumnBar.SetValue(DataManager.Instance.MusicValue);
        soundVolumnBar.SetValue(DataManager.Instance.SoundValue);

        tutorialScroll.SetValue(DataManager.Instance.isTutorialOn);
        friendsMarkerScroll.SetValue(DataManager.Instance.isFriendMarkerOn);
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

    private void OnTutorialChanged(bool status)
    {
        // TutorialReactivated is set only on an off-to-on change. Turning the tutorial off, or
        // repeating the same value, leaves the flag alone, but isTutorialOn is still written.
        if (status != DataManager.Instance.isTutorialOn)
        {
            if (status == true)
            {
                MenuManager.Instance.TutorialReactivated = true; // we are switching it on
            }
        }

        DataManager.Instance.isTutorialOn = status;
    }

    private void OnFriendsMarkerChanged(bool status)
    {
        DataManager.Instance.isFriendMarkerOn = status;
    }

    void BackBtnClicked()
    {
		if (MenuManager.Instance != null)
        {
            DebugInfo = "BackBtnClicked";
            DataManager.Instance.Play_ButtonClickSound();
            MenuManager.Instance.ShowPreviousMenu();
        }
    }

    private void OnMusicVolumnChange(float val)
    {
        if (isMusicGetFirst)
        {
            isMusicGetFirst = false;
            return;
        }

        // From the second call on, each value goes straight to DataManager with no range check
        // here.
        DataManager.Instance.MusicValue = val;
    }
    private void OnSoundVolumnChange(float val)
    {
        if (isSoundGetFirst)
        {
            isSoundGetFirst = false;
            return;
        }

        DataManager.Instance.SoundValue = val;
    }
}
