/*
 * Drives the in-game HUD. It registers itself with MenuManager, and when shown it resets the
 * score, coin and bonus-meter displays, attaches a dust particle object to the player and hides
 * the tutorial, achievement and multiplier widgets until gameplay code calls the matching Show
 * methods. Many effects switch themselves off through Unity Invoke timers, and calling
 * CancelInvoke before re-arming a timer stops an earlier timer from cutting a newer effect short.
 * A double tap during play spends wings on a resurrection, gated by showingWings, which ShowWings
 * and disableWings toggle. InitializeMenu has to run before ShowMenu, because it creates the dust
 * object and caches the tweener and title label that the later methods use.
 */
using UnityEngine;

public class HUDMenuScript : Menu {

    private UITweener HUDMenuTweener;
    /// <summary>
    /// Set true by ShowMenu and read by TweenFinished to decide whether the menu buttons replay.
    /// </summary>
    private bool isOpen;
    /// <summary>
    /// ShowMenu hides these buttons, TweenFinished reactivates and plays them, and HideMenu resets
    /// them.
    /// </summary>
    public UITweener[] AllMenuButtons;
    /// <summary>
    /// Captured in InitializeMenu and restored in HideMenu, so a tween that moved the panel does
    /// not leave it displaced on the next show.
    /// </summary>
    private Vector3 defaultPosition;
    #region GameHUD Draw Vars
    private string DebugInfo=" ";
    /// <summary>
    /// ShowMenu sets this so that its own ShowWings call skips the wings sound. ShowWings clears
    /// it, so any later ShowWings call does play the sound.
    /// </summary>
    private bool activeFromMenu;
    public ValueEditScript scoreCount;
    public ValueEditScript coinsCount;
    public ValueEditScript bonusMeter1;
    public ValueEditScript bonusMeter2;
    public UITweener bonusScore;
    public GameObject dustParticles;
    private GameObject dustParticlesObj;
    public CountDownScript CountDown;
    public UITweener achivementTweener;
    public UILabel achivementsMsgLable;
    public UILabel tutorialMsg;
    public UILabel tutorialFlyingMsg;
    public GameObject tiledPhoneSprite;
    public UITweener[] tutorialArrowsTweener;
    public UITweener tutorialFlyingMsgTween;
    public UITweener HighScoreObject;
    public FlyingCoinGeneratorScript flyingCoinsObj;
    public GameObject wingsSprite;
    public GameObject boostSprite;
    public GameObject megaBoostSprite;
    public UpdateScaleScript scoresBGRef;
    public UpdateScaleScript coinsBGRef;

    public ValueEditScript objectiveMultiplier;
    public ValueEditScript thisRunMultiplier;
    public ValueEditScript multiplierGain;
    public int[] milestonesLimit;

    private int mileStoneCompleted;
    private int previousMilestone;

    /// <summary>
    /// Local offsets under the player transform that ShowDust picks per dust category.
    /// </summary>
    public Vector3 dustPosDefault;
    public Vector3 dustPosOnTrip;
    public Vector3 dustPosOnDeath;
    public UISpriteAnimation multiplierBurnSprite;
    public UISpriteAnimation multiplierFireWorkSprite;
    private UILabel topTitle;
    public GameObject SkipTutorialBtn;

    /// <summary>
    /// Realtime timestamp that SetScore pushes 2 seconds ahead whenever it has passed. ShowMenu
    /// zeroes it so the first score of a run moves it at once.
    /// </summary>
    public float targetTimeToSendScoreToNP = 0;
    #endregion

    private bool showingWings;
    /// <summary>
    /// Holds the NinjaDash result because utilityTempStatusBool is reused for NinjaSprint before
    /// the two are compared.
    /// </summary>
    private bool boostWasTrue;
    /// <summary>
    /// Cache for the test property, filled on first access.
    /// </summary>
    private TranslatePositionScript _test;


    #region GameHUD Double Tap Handling (for wings)

    /// <summary>
    /// While true, FingerGestures_OnTap drops double taps. IgnoreDoubleTouch sets it and
    /// ResetDoubleTap clears it.
    /// </summary>
    private bool ignoreDoubleTap;
    /// <summary>
    /// Cancelling the pending reset first makes each call restart the full 1 second window. For
    /// example, calls at t=0 and t=0.8 keep double taps ignored until t=1.8.
    /// </summary>
    internal void IgnoreDoubleTouch()
    {
        CancelInvoke("ResetDoubleTap");
        ignoreDoubleTap = true;
        Invoke("ResetDoubleTap", 1f);
    }

    void ResetDoubleTap()
    {
        ignoreDoubleTap = false;
    }

    /// <summary>
    /// Registers under "HUDMenu", starts inactive and caches the components that ShowMenu and the
    /// title methods depend on.
    /// </summary>
    protected override void InitializeMenu()
    {
        ID = "HUDMenu";
        ignoreDoubleTap = false;
        if(MenuManager.Instance!=null)
            MenuManager.Instance.AddMenu(ID, this);

        NGUITools.SetActive(gameObject, false);

        HUDMenuTweener = gameObject.GetComponent<UITweener>();
        if(tutorialFlyingMsg!=null)
        tutorialFlyingMsgTween = tutorialFlyingMsg.gameObject.GetComponent<UITweener>();
        // Read while the panel is still untouched, so HideMenu can restore it.
        defaultPosition = gameObject.transform.position;

        // The handler is added here and removed in OnDestroy.
        FingerGestures.OnTap += FingerGestures_OnTap; 

        // The dust instance is created once and kept hidden. ShowMenu later parents it to the
        // player and ShowDust moves it around.
        dustParticlesObj = Instantiate(dustParticles) as GameObject;
        dustParticlesObj.SetActiveRecursively(false);
        // Shared by ShowHighScore and ShowFriendMakerTitle, which both write to this label.
        topTitle = HighScoreObject.gameObject.GetComponent<UILabel>();
       
    }

    /// <summary>
    /// Only a tap count of exactly 2 counts, so single and triple taps never trigger wings.
    /// </summary>
    void FingerGestures_OnTap(Vector2 fingerPos, int tapCount)
    {
        if (tapCount == 2 && !ignoreDoubleTap)
        {
            OnDoubleTap(fingerPos);
        }
    }

    /// <summary>
    /// Removes the handler from the static event so the gesture system does not keep calling into a
    /// destroyed HUD.
    /// </summary>
    void OnDestroy()
    {
        FingerGestures.OnTap -= FingerGestures_OnTap;
    }


    /// <summary>
    /// Acts only when the HUD is the current menu, the game state is "playingGame" and player input
    /// is enabled. Otherwise the tap is dropped.
    /// </summary>
    void OnDoubleTap(Vector2 fingerPos)
    {
        // check if HUD is open or not
        if (MenuManager.Instance.currentMenuState != MenuStates.HUD)
        {
            return;
        }

        // if we are not in playing state then ignore this touch
        if (GameManager.Instance == null || GameManager.Instance.currentState == null ||
            GameManager.Instance.currentState.Name != "playingGame" ||
            !GameManager.Instance.PlayerController.enablePlayerInput)
        {
            return;
        }



        // Needs all three of these: wings owned, the wings sprite shown, and no resurrection
        // already running. This stops a second double tap from using up wings again while the
        // first resurrection is active.
        if (DataManager.Instance.CheckWings() && showingWings && !PowerUpsManager.Instance.IsRessurectionActivated)
        {
            SoundsManager.Instance.PlaySoundEffect(SoundsManager.LevelSoundsEnum.ResurrectionUsed, false);
            PowerUpsManager.Instance.PickedPowerUp(PowerUpTypes.Ressurection, 30);
            DataManager.Instance.WingsUsed();
        }
    }
    #endregion
    /// <summary>
    /// Resets meters and stats, attaches the dust to the player, shows the panel, hides transient
    /// widgets, and then optionally starts the resume countdown and shows wings and coins.
    /// </summary>
    public override void ShowMenu()
    {
        targetTimeToSendScoreToNP = 0f;
        activeFromMenu = true;
        
       
        ResetMeter();
        dustParticlesObj.transform.parent = GameManager.Instance.Player.transform;
        dustParticlesObj.transform.localPosition = new Vector3(0, 0.25f, -0.25f);
        dustParticlesObj.transform.localEulerAngles = new Vector3(0, 180, 0);
        // This enables the firework sprite, but DisableObjectsNotNeeded below switches it off
        // again, so only the multiplier value update remains visible.
        SetThisRunMultiplier( DataManager.Instance.thisRunMultiplier );

        ResetStats();

        isOpen = true;
       
        if (HUDMenuTweener != null)
        {
            // Toggle, then Play(isOpen), runs the panel tween in its opening direction.
            HUDMenuTweener.Toggle();
            HUDMenuTweener.Play(isOpen);
            
        }
        NGUITools.SetActive(gameObject, true);
       
        DisableObjectsNotNeeded();
        // The buttons stay hidden until TweenFinished reactivates them.
        foreach (UITweener button in AllMenuButtons)
        {
            button.gameObject.SetActiveRecursively(false);
        }  
        // startCountDown

        if(DataManager.Instance.isGameWasResumed)
        StartCountDown();

        //Boost-o-meter
        boostSprite.SetActiveRecursively(false);
        megaBoostSprite.SetActiveRecursively(false);

        // This gate reads purchaseAmount, but ShowWings only activates the sprite when CheckWings
        // (purchasedCount > 0) also holds.
        if(DataManager.Instance.GetUtilityData(UtilitiesTypes.SmokeAndMirrors).purchaseAmount>0)
        {
            ShowWings();
        }

        // SetCoins also recomputes the bonus meters and can increment thisRunMultiplier.
        SetCoins(GameManager.Instance.CoinsCollected);
    }



   

    #region Menu
   
   
    /// <summary>
    /// Restores the saved position and rewinds every tweener so the next ShowMenu starts from a
    /// clean state.
    /// </summary>
    public override void HideMenu()
    {
        gameObject.transform.position=defaultPosition;
        if (HUDMenuTweener != null)
        {
            HUDMenuTweener.Reset();
        }

        foreach (UITweener button in AllMenuButtons)
        {
            button.Reset();
        }
        
        NGUITools.SetActive(gameObject, false);
    }
    #endregion

    /// <summary>
    /// Hides every transient widget so a new run starts with none left over from the previous one.
    /// </summary>
    public void DisableObjectsNotNeeded()
    {
        SkipTutorialBtn.SetActiveRecursively(false);
        tutorialMsg.text = string.Empty;

        NGUITools.SetActive(multiplierGain.gameObject, false);
        NGUITools.SetActive(CountDown.gameObject, false);
        NGUITools.SetActive(tutorialMsg.gameObject, false);
        // The label's parent is deactivated so the whole achievement panel disappears, not just
        // its text.
        NGUITools.SetActive(achivementsMsgLable.gameObject.transform.parent.gameObject, false);
        NGUITools.SetActive(tutorialFlyingMsg.gameObject, false);
        
        NGUITools.SetActive(tiledPhoneSprite.gameObject, false);
        NGUITools.SetActive(HighScoreObject.gameObject, false);
        NGUITools.SetActive(bonusScore.gameObject, false);
        
        NGUITools.SetActive(wingsSprite.gameObject, false);

        NGUITools.SetActive(multiplierBurnSprite.gameObject, false);
        NGUITools.SetActive(multiplierFireWorkSprite.gameObject, false);
        foreach (UITweener singleArrowTweener in tutorialArrowsTweener)
        {
            NGUITools.SetActive(singleArrowTweener.gameObject, false);
        }

    }

    bool utilityTempStatusBool;

    /// <summary>
    /// Shows the boost and mega-boost buttons for the utilities that have been purchased. If both
    /// are owned, they sit side by side at x=-100 and x=100. If only one is owned, it sits centred
    /// at x=0.
    /// </summary>
    public void SetUtilities()
    {
        utilityTempStatusBool = DataManager.Instance.GetUtilityData(UtilitiesTypes.NinjaDash).purchasedCount > 0;
        NGUITools.SetActive(boostSprite.gameObject, utilityTempStatusBool);

        boostWasTrue = utilityTempStatusBool;

        utilityTempStatusBool = DataManager.Instance.GetUtilityData(UtilitiesTypes.NinjaSprint).purchasedCount > 0;
        NGUITools.SetActive(megaBoostSprite.gameObject, utilityTempStatusBool);

        // Only the x coordinate changes. The y and z values of each sprite are kept.
        if (boostWasTrue && utilityTempStatusBool)
        {
            boostSprite.gameObject.transform.localPosition = new Vector3(-100, boostSprite.gameObject.transform.localPosition.y, boostSprite.gameObject.transform.localPosition.z);
            megaBoostSprite.gameObject.transform.localPosition = new Vector3(100, megaBoostSprite.gameObject.transform.localPosition.y, megaBoostSprite.gameObject.transform.localPosition.z);
        }
        else
        {
            boostSprite.gameObject.transform.localPosition = new Vector3(0, boostSprite.gameObject.transform.localPosition.y, boostSprite.gameObject.transform.localPosition.z);
            megaBoostSprite.gameObject.transform.localPosition = new Vector3(0, megaBoostSprite.gameObject.transform.localPosition.y, megaBoostSprite.gameObject.transform.localPosition.z);
        }
    }


    /// <summary>
    /// Shows the multiplier burn.
    /// </summary>
    /// <param name='disableAfterDelay'>
    /// If Set to false, plz do call DisableMultiplierBurn  to disable it later
    /// </param>
    public void ShowMultiplierBurn(bool disableAfterDelay = true)
    {
        multiplierBurnSprite.gameObject.SetActiveRecursively( true );
        if(disableAfterDelay)
        {
            Invoke("DisableMultiplierBurn",0.5f);
        }
    }
    
    public void DisableMultiplierBurn()
    {
        multiplierBurnSprite.gameObject.SetActiveRecursively( false );
    }
    
    public void SetObjectiveMultiplier(int value)
    {
        // For example, 3 is displayed as "3x+".
        objectiveMultiplier.SetValue(value+"x+");
    }
    
    public void DisableMultiplierFireWork()
    {
        NGUITools.SetActive(multiplierFireWorkSprite.gameObject, false);
    }

    /// <summary>
    /// Updates the label and flashes the firework sprite for 0.75 seconds through
    /// DisableMultiplierFireWork.
    /// </summary>
    public void SetThisRunMultiplier( int value )
    {
        thisRunMultiplier.SetValue( value.ToString() );
        NGUITools.SetActive( multiplierFireWorkSprite.gameObject, true );
        Invoke( "DisableMultiplierFireWork", 0.75f );
    }
    
    public void ResetThisRunMultiplier()
    {
        // DontRequireReceiver keeps this silent if no component on the object has a ResetValue
        // method.
        thisRunMultiplier.SendMessage("ResetValue",SendMessageOptions.DontRequireReceiver);
    }

    /// <summary>
    /// In this file, the "+1" label is hidden again only by DisableObjectsNotNeeded.
    /// </summary>
    public void ShowMultiplierGain()
    {
        NGUITools.SetActive(multiplierGain.gameObject, true);
        multiplierGain.SetValue( "+1" );
    }

    /// <summary>
    /// Marks wings as shown, which enables the double-tap resurrection. The sprite itself appears
    /// only when CheckWings is true.
    /// </summary>
    public void ShowWings()
    {
        showingWings = true;
        if (CheckWings() && !activeFromMenu)
            DataManager.Instance.Play_ActiveWingsSound();
        activeFromMenu = false;
        NGUITools.SetActive(wingsSprite.gameObject, CheckWings());
    }
    public bool CheckWings()
    {
        return DataManager.Instance.GetUtilityData(UtilitiesTypes.SmokeAndMirrors).purchasedCount > 0;
    }
    public void disableWings()
    {
        showingWings = false;
        NGUITools.SetActive(wingsSprite.gameObject, false);
    }
    /// <summary>
    /// Each call adds ResumeGame to CountDownFinishedDelegate before the countdown finishes.
    /// </summary>
    public void StartCountDown()
    {
        CountDown.gameObject.SetActiveRecursively(true);
        SoundsManager.Instance.PlayMenuSoundEffects(SoundsManager.LevelSoundsEnum.CountDown);
        CountDown.StartCountDown();
        CountDown.CountDownFinishedDelegate += ResumeGame;
    }

    private void ResumeGame()
    {
        DataManager.Instance.ResumeGame();
        DataManager.Instance.isGameWasResumed = false;
    }
    /// <summary>
    /// The background width scales with the digit count. For example, 1234 gives 4 times the
    /// original x scale.
    /// </summary>
    public void SetScore(int val)
    {

        // Moves the target only once it has passed. For example, a call at t=10 with target 0 sets
        // it to 12, later calls before 12 leave it alone, and a call at 12.5 sets it to 14.5.
        if(targetTimeToSendScoreToNP<Time.realtimeSinceStartup)
        {
            targetTimeToSendScoreToNP = Time.realtimeSinceStartup+2f;
        }
            

        scoreCount.SetValue(val.ToString());
        scoresBGRef.UpdateXScale(scoresBGRef.orignalScale.x * val.ToString().Length);
    }

    public void SetCoins(int val)
    {
        coinsCount.SetValue(val.ToString());
        coinsBGRef.UpdateXScale(coinsBGRef.orignalScale.x * val.ToString().Length);
        // Meter 1 shows the fill fraction. For example, 30 filled of 120 gives 0.25.
        bonusMeter1.SetValue((1f * BonusMeter.Instance.MeterFilledValue) / (1f * BonusMeter.Instance.MeterMaxValue));
        // For example, a fill streak of 2 gives 0.5.
        bonusMeter2.SetValue(BonusMeter.Instance.MeterFillStreak / 4f); // 4 is max fill streak change this if meter fill streak changes
        
        // Fires when the filled value is an exact multiple of the max (0 included) and the streak
        // is non-zero. For example, with max 100, filled 200 and streak 2, the run multiplier goes
        // up by 1 and "+1" is shown.
        if (BonusMeter.Instance.MeterFilledValue % BonusMeter.Instance.MeterMaxValue == 0 && BonusMeter.Instance.MeterFillStreak != 0)
        {
            DataManager.Instance.thisRunMultiplier++;
            ShowMultiplierGain();
        }
    }
    

    //-------------------------------------------------------------------------------------------------------------------------


    public void ShowBonusScore(int val)
    {
        // The value is passed by SendMessage, so nothing fails if the bonus object has no SetValue
        // receiver.
        NGUITools.SetActive(bonusScore.gameObject, true);
        bonusScore.SendMessage("SetValue", val.ToString(), SendMessageOptions.DontRequireReceiver);

        // Every one-shot tween here uses the same Reset, Toggle, Play(true) sequence to replay
        // from the start, even if it was already running.
        bonusScore.Reset();
        bonusScore.Toggle();
        bonusScore.Play(true);
    }

    public void ShowHighScore()
    {
        // Returning from the continue menu does not show the title again.
        if(MenuManager.Instance.previousMenuState==MenuStates.ContinueMenu)
            return;
        topTitle.text = "*High Score*";
        NGUITools.SetActive(HighScoreObject.gameObject, true);
        HighScoreObject.Reset();
        HighScoreObject.Toggle();
        HighScoreObject.Play(true);
    }

    public void ShowFriendMakerTitle(string FriendName)
    {
        // The newline puts the name on a second line, for example "You passed" above "X!".
        topTitle.text = "You passed\n" + FriendName+"!";
        NGUITools.SetActive(HighScoreObject.gameObject, true);
        HighScoreObject.Reset();
        HighScoreObject.Toggle();
        HighScoreObject.Play(true);
    }

    /// <summary>
    /// Looks up the TranslatePositionScript on the achievement tweener's object once, then returns
    /// the cached copy.
    /// </summary>
    public TranslatePositionScript test
    {
        get
        {
            if (_test == null)
            {
                _test = achivementTweener.gameObject.GetComponent<TranslatePositionScript>();
            }
            return _test;
        }
    }

    /// <summary>
    /// Plays the milestone sound, sets the text and replays the achievement panel tween.
    /// </summary>
    public void ShowAchievmentMsg(string textToShow)
    {
        SoundsManager.Instance.PlayMenuSoundEffects(SoundsManager.LevelSoundsEnum.MileMarker);
        achivementsMsgLable.text = textToShow;
        NGUITools.SetActive(achivementTweener.gameObject, true);
        achivementTweener.Reset();

        achivementTweener.Toggle();
        achivementTweener.Play(true);
    }

    /// <summary>
    /// Does nothing unless the tutorial is on.
    /// </summary>
    public void ShowTutorialFlyingMsg(string textToShow)
    {
        if (DataManager.Instance.isTutorialOn)
        {
            NGUITools.SetActive(tutorialFlyingMsg.gameObject, true);
            tutorialFlyingMsg.text = textToShow;
            tutorialFlyingMsgTween.Reset();
            tutorialFlyingMsgTween.Toggle();
            tutorialFlyingMsgTween.Play(true);
        }
    }
    public void ShowTutoiralMsg(string textToShow)
    {
        if (DataManager.Instance.isTutorialOn)
        {
            NGUITools.SetActive(tutorialMsg.gameObject, true);
            tutorialMsg.text = textToShow;
        }
    }

    /// <summary>
    /// Unlike ShowTutoiralMsg, this shows the message even when the tutorial is already off, which
    /// is the case after skipping.
    /// </summary>
    public void ShowTutorialEndOnSkip(string textToShow)
    {
        NGUITools.SetActive(tutorialMsg.gameObject, true);
        tutorialMsg.text = textToShow;
    }

    /// <summary>
    /// Cancelling first means the latest timeToShow wins over any hide that is still pending.
    /// </summary>
    public void ShowTutorialEndOnSkip(string textToShow, float timeToShow)
    {
        CancelInvoke("DisableTutorialMsg");
        ShowTutorialEndOnSkip(textToShow);
        Invoke("DisableTutorialMsg", timeToShow);
    }

    /// <summary>
    /// The cancel and re-arm happen only when the tutorial is on. When it is off, any pending hide
    /// timer is left running.
    /// </summary>
    public void ShowTutoiralMsg(string textToShow, float timeToShow)
    {
        if (DataManager.Instance.isTutorialOn)
        {
            ShowTutoiralMsg(textToShow);
            CancelInvoke("DisableTutorialMsg");
            Invoke("DisableTutorialMsg", timeToShow);
        }
    }

    void DisableTutorialMsg()
    {
        NGUITools.SetActive(tutorialMsg.gameObject, false);
    }

    public void ShowArrow(TutorialArrowsOptions ArrowToShow)
    {
        if (DataManager.Instance.isTutorialOn)
        {
            // The enum value is used as an array index, so the tutorialArrowsTweener order must
            // match TutorialArrowsOptions.
            UITweener currentTweener = tutorialArrowsTweener[(int)ArrowToShow];
            NGUITools.SetActive(currentTweener.gameObject, true);
            currentTweener.Reset();
            currentTweener.Toggle();
            currentTweener.Play(true);
        }
    }

    public void ShowTiledPhone()
    {
        if (DataManager.Instance.isTutorialOn)
        {
            NGUITools.SetActive(tiledPhoneSprite.gameObject, true);
        }
    }

    /// <summary>
    /// Cancelling DisableDust first keeps an earlier timer from hiding this new burst. OnSlide
    /// leaves the dust on until DisableDust is called. OnJump and OnTrip show it for 0.5 s. OnDeath
    /// shows it from 0.25 s to 1 s after the call.
    /// </summary>
    public void ShowDust(DustCategories type)
    {
        CancelInvoke("DisableDust");
        switch (type)
        {
            case DustCategories.OnSlide:
                dustParticlesObj.transform.localPosition = dustPosDefault;
                EnableDust();
                break;

            case DustCategories.OnJump:
                dustParticlesObj.transform.localPosition = dustPosDefault;
                EnableDust();
                Invoke("DisableDust", 0.5f);
                break;

            case DustCategories.OnTrip:
                dustParticlesObj.transform.localPosition = dustPosOnTrip;
                EnableDust();
                Invoke("DisableDust", 0.5f);
                break;

            case DustCategories.OnDeath:
                dustParticlesObj.transform.localPosition = dustPosOnDeath;
                Invoke("EnableDust", 0.25f);
                Invoke("DisableDust", 1f);
                break;
        }
    }

    public void EnableDust()
    {
        // Only changes the active state when it differs, to avoid a redundant recursive
        // activation.
        if (!dustParticlesObj.active)
        {
            dustParticlesObj.SetActiveRecursively( true );
        }
    }
    public void DisableDust()
    {
        if (dustParticlesObj.active)
        {
            dustParticlesObj.SetActiveRecursively( false );
        }
    }

    /// <summary>
    /// Empties both meter bars and zeroes the milestone counters for a new run.
    /// </summary>
    public void ResetMeter()
    {

        bonusMeter1.SetValue(0f);
        bonusMeter2.SetValue(0f);
        mileStoneCompleted = 0;
        previousMilestone = 0;
    }
    
    


    /// <summary>
    /// Resets the label text only. The background scales keep their last width until SetScore or
    /// SetCoins runs.
    /// </summary>
    void ResetStats()
    {
        scoreCount.SetValue("0");
        coinsCount.SetValue("0");
    }
    public void ShowFlyingCoin(CoinSpawner.CoinSpawnerLevels CoinLevel)
    {
        // Passes the level as an int to InstantiateCoin by SendMessage. The call is ignored if no
        // receiver exists.
        flyingCoinsObj.gameObject.SendMessage("InstantiateCoin", (int)CoinLevel, SendMessageOptions.DontRequireReceiver);
    }

    /// <summary>
    /// When isOpen is true, reactivates, enables and plays every menu button tweener.
    /// </summary>
    void TweenFinished()
    {
        if (isOpen)
        {
            foreach (UITweener button in AllMenuButtons)
            {
                button.gameObject.SetActiveRecursively(true);
                button.enabled = true;
                button.Play(true);

            }
        }
        else
        {

        }
    }

    #region  Debug GUI
    public override void DrawDebugGUI()
    {

    }
    #endregion

    /// <summary>
    /// Always blocks shuriken throws first. It then pauses only when canShowPauseMenu is set: it
    /// shows an ad, pauses background sound and switches the menu state to PauseMenu.
    /// </summary>
    private void PauseButtonClicked()
    {
        GameManager.Instance.Player.DisableShurikanThrowForSometime();
        if (MenuManager.Instance != null && DataManager.Instance.canShowPauseMenu)
        {
            ConsoliGSSUtills.showAd(3);
            DebugInfo = "BackBtnClicked";
            DataManager.Instance.Pause_BGSound();

            DataManager.Instance.Play_ButtonClickSound();
            MenuManager.Instance.currentMenuState = MenuStates.PauseMenu;
        }
    }

    /// <summary>
    /// Using the boost hides both boost buttons and resets the enemies handler.
    /// </summary>
    private void BoostClicked()
    {
        GameManager.Instance.Player.DisableShurikanThrowForSometime();
        if (DataManager.Instance != null)
        {
            DataManager.Instance.Play_ButtonClickSound();
            DataManager.Instance.BoostUsed();
            AchievementManager.Instance.SetAchievmentCompleted("Use a  Powerup");
            NGUITools.SetActive(boostSprite.gameObject, false);
            NGUITools.SetActive(megaBoostSprite.gameObject, false);
            EnemiesHandlerScript.Instance.Reset();
        }
    }

    /// <summary>
    /// Same as BoostClicked, except that it records MegaBoostUsed and sets no achievement.
    /// </summary>
    private void MegaBoostClicked()
    {
        GameManager.Instance.Player.DisableShurikanThrowForSometime();
        if (DataManager.Instance != null)
        {
            DataManager.Instance.Play_ButtonClickSound();
            DataManager.Instance.MegaBoostUsed();
            NGUITools.SetActive(boostSprite.gameObject, false);
            NGUITools.SetActive(megaBoostSprite.gameObject, false);
            EnemiesHandlerScript.Instance.Reset();
        }
    }

    /// <summary>
    /// Skips the tutorial and hides all its widgets. It then shows the closing message and runs the
    /// player in auto mode, both for 2 seconds.
    /// </summary>
    private void SkipTutorialButtonClicked()
    {
        GameManager.Instance.Player.DisableShurikanThrowForSometime();

        TutorialManager.Instance.SkipTutorial();
        tutorialMsg.gameObject.SetActiveRecursively(false);
        tutorialFlyingMsg.gameObject.SetActiveRecursively(false);
        tiledPhoneSprite.gameObject.SetActiveRecursively(false);
        for (int i = 0; i < tutorialArrowsTweener.Length; i++)
        {
            tutorialArrowsTweener[i].gameObject.SetActiveRecursively(false);
        }

        ShowTutorialEndOnSkip("Well done\nNow You are\nready To Escape",2f);

        GameManager.Instance.RunInAutoMode = true;
        Invoke("ResetAutoRun",2f);
    }
    /// <summary>
    /// Ends the 2 second auto-run started by SkipTutorialButtonClicked.
    /// </summary>
    void ResetAutoRun()
    {
        GameManager.Instance.RunInAutoMode = false;
    }
    
}
