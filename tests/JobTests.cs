/*
 * Drives the whole game through the Play helper: each test starts the program with chosen int
 * PlayerPrefs, feeds host commands such as send, set, wait, tap, key, slider, screen and gui, and
 * then reads scene objects, singleton managers and saved prefs. Play.Start reopens an empty
 * in-memory PlayerPrefs before Program.Start, while a bare Program.Start keeps what is stored,
 * which is how several tests prove a value survives a restart. Play.Do fails the test as soon as a
 * command's output contains "error:", so every step also checks that the host accepted the
 * command. Tests share static singletons and static wrapper fields, and the assembly disables
 * parallel test runs so they cannot overlap.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// One test for each thing a player or the game starts, played through the host's scene and commands.
/// </summary>
public class JobTests
{
    /// <summary>
    /// The first start shows the main menu only, keeps music off because Audio is 1, and shows the
    /// rate dialog; the restart below turns music on and leaves the dialog hidden.
    /// </summary>
    [Fact]
    public void StartShowsTheMainMenuWithMusicByPrefAndRateUsEveryFifthStart()
    {
        // RateUs starts at 4 and reads 6 after this start and the one below, so each start adds
        // one, and only this first start shows the dialog.
        Play.Start("RateUs", "4", "Audio", "1");
        // Half a second of game time passes before the menus are read, giving the start-up work
        // time to show them.
        Play.Do("wait 0.5");
        Assert.Equal(MenuStates.MainMenu, MenuManager.Instance.currentMenuState);
        Assert.True(Play.Active("MainMenu"));
        Assert.False(Play.Active("HUDMenu") || Play.Active("StoreMenu") || Play.Active("PopUpMenu"));
        Assert.False(Play.Active("MainMenuMusic"));
        Assert.True(Play.Active("RateUsDialog"));

        // Setting Audio here and calling Program.Start directly keeps RateUs, whereas Play.Start
        // would reopen the prefs and reset it.
        PlayerPrefs.SetInt("Audio", 0);
        Program.Start();
        Play.Do("wait 0.5");
        Assert.True(Play.Active("MainMenuMusic"));
        Assert.False(Play.Active("RateUsDialog"));
        Assert.Equal(6, PlayerPrefs.GetInt("RateUs"));
    }

    /// <summary>
    /// The options button toggles one setting that drives four things together: the Audio pref, the
    /// menu music, the camera's AudioListener and the sound button sprites.
    /// </summary>
    [Fact]
    public void SoundSwitchFlipsAudioMusicListenerAndSprites()
    {
        Play.Start();
        // The first click leaves Audio at 1, which matches the muted state of the first test: no
        // music and a disabled listener.
        Play.Do("send MainMenu OptionsClicked");
        Assert.Equal(1, PlayerPrefs.GetInt("Audio"));
        Assert.False(Play.Active("MainMenuMusic"));
        Assert.False(Play.Get<AudioListener>("MainCamera").enabled);
        Assert.Equal("SoundOn", Play.Get<UIImageButton>("SoundButton").normalSprite);
        Assert.Equal("SoundOn", Play.Get<UISprite>("SoundButtonBg").spriteName);

        // A second click returns Audio to 0 and re-enables music and listener, so the switch is a
        // plain toggle.
        Play.Do("send MainMenu OptionsClicked");
        Assert.Equal(0, PlayerPrefs.GetInt("Audio"));
        Assert.True(Play.Active("MainMenuMusic"));
        Assert.True(Play.Get<AudioListener>("MainCamera").enabled);
        Assert.Equal("SoundOff", Play.Get<UISprite>("SoundButtonBg").spriteName);
    }

    /// <summary>
    /// With no tutorialOn pref seeded, Play takes the tutorial path, which stays on the main menu
    /// behind the loading object until loading finishes.
    /// </summary>
    [Fact]
    public void PlayWithTutorialWaitsForLoadingThenStartsTheTutorialRun()
    {
        Play.Run();
        Assert.Equal(MenuStates.MainMenu, MenuManager.Instance.currentMenuState);
        Assert.True(Play.Active("AdditiveLoadingObject"));

        // Two seconds later the HUD is up, the game is in playingTutorial and the first segment
        // category is the LessonJump lesson instead of Rooftops.
        Play.Do("wait 2");

        Assert.Equal(MenuStates.HUD, MenuManager.Instance.currentMenuState);
        Assert.Equal("playingTutorial", GameManager.Instance.currentState.Name);
        Assert.Equal("LessonJump", SegmentsGenerator.Instance.SegmentCategories[0].Name);
        Assert.False(Play.Active("AdditiveLoadingObject"));
    }

    /// <summary>
    /// Each row of the table pairs the MainMenu message with the object it opens; opening hides
    /// MainMenu and the screen's BackBtnClicked brings it back.
    /// </summary>
    [Fact]
    public void MainMenuScreensOpenAndBackReturns()
    {
        Play.Start();
        string[,] screens = { { "StoreClicked", "StoreMenu" }, { "MoreCoinsClicked", "MoreCoinsMenu" }, { "StatsClicked", "StatsMenu" } };
        for (int i = 0; i < screens.GetLength(0); i++)
        {
            Play.Do("send MainMenu " + screens[i, 0]);
            Assert.True(Play.Active(screens[i, 1]));
            Assert.False(Play.Active("MainMenu"));
            Play.Do("send " + screens[i, 1] + " BackBtnClicked");
            Assert.True(Play.Active("MainMenu"));
            Assert.False(Play.Active(screens[i, 1]));
        }

        // More Coins opened from inside the Store goes back to the Store rather than to the main
        // menu, and only the Store's own back reaches MainMenu.
        Play.Do("send MainMenu StoreClicked", "send StoreMenu GetMoreCoinsClicked", "send MoreCoinsMenu BackBtnClicked");
        Assert.Equal(MenuStates.StoreMenu, MenuManager.Instance.currentMenuState);
        Play.Do("send StoreMenu BackBtnClicked");
        Assert.Equal(MenuStates.MainMenu, MenuManager.Instance.currentMenuState);

        Play.Do("send MainMenu AboutUsClicked");
        Assert.True(Play.Active("AboutUs"));
        // About Us is closed through the OnClick of its AboutUsBack object, not through a menu
        // state.
        Play.Do("send AboutUsBack OnClick");
        Assert.False(Play.Active("AboutUs"));
    }

    /// <summary>
    /// The achievements button signs in before showing the list, Escape on the main menu shows the
    /// exit ad, and Remove Ads changes nothing until the purchase answers as paid.
    /// </summary>
    [Fact]
    public void AchievementsSignInRemoveAdsNeedsPaymentEscapeShowsExitAd()
    {
        Play.Start();
        Play.Do("send MainMenu AchievmentsClicked");
        Assert.True(GooglePlayCenterWrapper.isSignedIn());
        Assert.Equal(1, GooglePlayCenterWrapper.achievementsShown);

        Play.Do("key Escape");
        Assert.Contains("exit ad", ConsoliGSSUtills.shown);

        // With answerPaid not yet set, the Ads pref stays 0 and ads remain on.
        Play.Do("send MainMenu RemoveAdsClicked");
        Assert.Equal(0, PlayerPrefs.GetInt("Ads"));
        Assert.False(ConsoliGSSUtills.adsRemoved);

        GSSInAppPurchases.answerPaid = true;
        // Once the static answerPaid is true, the same click stores Ads = 1 and removes ads.
        Play.Do("send MainMenu RemoveAdsClicked");
        Assert.Equal(1, PlayerPrefs.GetInt("Ads"));
        Assert.True(ConsoliGSSUtills.adsRemoved);
    }

    /// <summary>
    /// Builds the scene by hand with Engine.Clear and Engine.Load so loadingTime can be set to 3
    /// seconds before anything runs, then steps frames one at a time to watch the dot animation.
    /// </summary>
    [Fact]
    public void LoadingScreenCyclesDotsShowsVersionAndCompletesOnce()
    {
        Engine.Clear();
        PlayerPrefs.Open(null);
        Engine.Load(() =>
        {
            GameScene.Build();
            Play.Get<LoadGameSceneWithProgressScript>("LoadGameSceneWithProgressScript").loadingTime = 3f;
        });
        int completed = 0;
        // completed counts callback calls, so the checks below can show it fired exactly once.
        SimpleLoadingScreen.Instance.LoadingCompleted = () => completed++;
        var texts = new List<string>();
        // 75 frames of Program.FrameTime are enough to see the text go from one to four dots and
        // wrap back to one.
        for (int frame = 0; frame < 75; frame++)
        {
            Engine.Step(Program.FrameTime);
            // Only changes are recorded: a frame is added when its text differs from the last
            // recorded one, so texts lists each distinct step in order.
            if (texts.Count == 0 || texts[texts.Count - 1] != Play.Text("LoadingText")) texts.Add(Play.Text("LoadingText"));
        }
        Assert.Equal(new[] { "Loading .", "Loading . .", "Loading . . .", "Loading . . . .", "Loading ." }, texts);
        Assert.Equal(PluginsManager.AppVersion(), Play.Text("VersionText"));

        Play.Do("wait 1");
        // After the extra second and Close, completed is still 1, so finishing the load and
        // closing the screen do not call LoadingCompleted twice.
        SimpleLoadingScreen.Instance.Close();
        Assert.Equal(1, completed);
        Assert.False(Play.Active("AdditiveLoadingObject"));
    }

    /// <summary>
    /// Seeding utility0 = 2, utility1 = 1 and utility2 = 1 gives the HUD owned boosts and wings;
    /// with both boost buttons shown they sit at x = -100 and x = 100.
    /// </summary>
    [Fact]
    public void HudShowsRunValuesBoostsAndWings()
    {
        Play.Run("tutorialOn", "0", "utility0", "2", "utility1", "1", "utility2", "1");
        Play.Do("wait 1");
        Assert.Equal(-100f, Play.Find("Boost").transform.localPosition.x);
        Assert.Equal(100f, Play.Find("MegaBoost").transform.localPosition.x);
        Assert.True(Play.Active("Wings") && Play.Active("PauseButton"));

        // The set commands name an object, a component, a member and a value, as every set in
        // these files does.
        Play.Do("send HUDMenu SetScore 12345", "set BonusMeter BonusMeter MeterFilledValue 100",
            "set BonusMeter BonusMeter MeterFillStreak 2", "send HUDMenu SetCoins 7");
        Assert.Equal("12345", Play.Text("Score"));
        // The five-character score "12345" gives a score background x scale of 5.
        Assert.Equal(5f, Play.Find("ScoreBackground").transform.localScale.x);
        Assert.Equal("7", Play.Text("Coins"));
        // A filled value of 100 and a streak of 2 read back as a half-filled streak slider, a run
        // multiplier of 2 and a "+1" gain label.
        Assert.Equal(0.5f, Play.Get<UISlider>("BonusStreakMeter").sliderValue);
        Assert.Equal(2, DataManager.Instance.thisRunMultiplier);
        Assert.Equal("+1", Play.Text("MultiplierGain"));

        // One boost click starts the boost, hides both boost buttons and uses the single
        // NinjaDash, leaving 0.
        Play.Do("send HUDMenu BoostClicked");
        Assert.True(PowerUpsManager.Instance.IsBoostActivated);
        Assert.False(Play.Active("Boost") || Play.Active("MegaBoost"));
        Assert.Equal(0, DataManager.Instance.GetUtilityData(UtilitiesTypes.NinjaDash).purchasedCount);

        // Two tap 2 commands in a running game activate resurrection and use one SmokeAndMirrors,
        // taking utility0 from 2 to 1.
        Play.Do("tap 2", "tap 2");
        Assert.True(PowerUpsManager.Instance.IsRessurectionActivated);
        Assert.Equal(1, DataManager.Instance.GetUtilityData(UtilitiesTypes.SmokeAndMirrors).purchasedCount);
    }

    /// <summary>
    /// The pause screen formats the run: 1234 becomes "1,234", 321 becomes "321m", coins show as
    /// "42" and the multiplier as "10x".
    /// </summary>
    [Fact]
    public void PauseShowsTheRunResumesAfterCountdownAndLeavesThroughThePopup()
    {
        Play.Run("tutorialOn", "0");
        Play.Do("set DataManager DataManager thisRunScore 1234", "set Player Playr distanceTravelled 321",
            "set GameManager GameManager CoinsCollected 42", "send HUDMenu PauseButtonClicked");
        Assert.Equal(new[] { "1,234", "321m", "42", "10x" }, new[] { Play.Text("RunScore"), Play.Text("RunDistance"), Play.Text("RunCoins"), Play.Text("Multiplier") });
        Assert.True(DataManager.Instance.isGamePaused);

        // Resume returns to the HUD but keeps the game paused behind a countdown that starts at
        // "3" and clears after about three seconds.
        Play.Do("send PauseMenu ResumeClicked");
        Assert.Equal(MenuStates.HUD, MenuManager.Instance.currentMenuState);
        Assert.Equal("3", Play.Text("CountDownText"));
        Play.Do("wait 3.2");
        Assert.False(DataManager.Instance.isGamePaused);
        Assert.False(Play.Active("CountDown"));

        // New Game asks "Restart Game?" and Yes starts a fresh run in the HUD, so the 42 collected
        // coins drop to 0.
        Play.Do("send HUDMenu PauseButtonClicked", "send PauseMenu NewGameClicked");
        Assert.Equal("Restart Game?", Play.Text("PopupTitle"));
        Play.Do("send PopUpMenu YesBtnClicked");
        Assert.Equal(MenuStates.HUD, MenuManager.Instance.currentMenuState);
        Assert.Equal(0, GameManager.Instance.CoinsCollected);

        // Leaving to the main menu through the popup does not count as a finished game:
        // TotalGamesPlayed stays 0.
        Play.Do("send HUDMenu PauseButtonClicked", "send PauseMenu MainMenuClicked", "send PopUpMenu YesBtnClicked");
        Assert.Equal(MenuStates.MainMenu, MenuManager.Instance.currentMenuState);
        Assert.Equal(0, StatsManager.Instance.TotalGamesPlayed);
    }

    /// <summary>
    /// The size argument chooses the Small or Medium set of popup objects and the type chooses
    /// which buttons show; each button runs its handler once and hides the popup.
    /// </summary>
    [Fact]
    public void PopupShowsItsSizeAndButtonsAndCallsItsHandlers()
    {
        Play.Start();
        PopUpMenuScript popup = MenuManager.Instance.popupRef;
        int yes = 0, no = 0;
        // Shrink with YesNo shows only the small Yes and No buttons and the small message label.
        popup.ShowPopup("Title", "Message", () => yes++, () => no++, PopUpType.YesNo, PopUpSize.Shrink, "Yes", "No", "Ok");
        Assert.True(Play.Active("SmallYes") && Play.Active("SmallNo"));
        Assert.False(Play.Active("SmallOk") || Play.Active("MediumPopup"));
        Assert.Equal("Message", Play.Text("SmallMessage"));
        Play.Do("send PopUpMenu YesBtnClicked");
        Assert.Equal(1, yes);
        Assert.False(popup.isPopupShowing || Play.Active("PopUpMenu"));

        // Without a size argument the popup shows without a Shrink, and No runs only the no
        // handler.
        popup.ShowPopup("Title", "Message", () => yes++, () => no++, PopUpType.YesNo);
        Play.Do("send PopUpMenu NoBtnClicked");
        Assert.Equal(1, no);

        popup.ShowPopup("Title", "Message", () => yes++, () => no++, PopUpType.Ok);
        Assert.True(Play.Active("MediumOk"));
        Assert.False(Play.Active("MediumYes") || Play.Active("SmallPopup"));
        // Ok runs neither handler, so yes and no both stay at 1 afterwards.
        Play.Do("send PopUpMenu OkBtnClicked");
        Assert.Equal(new[] { 1, 1 }, new[] { yes, no });
        Assert.False(Play.Active("PopUpMenu"));
    }

    /// <summary>
    /// With deathCounter 2 and 500 coins, the first death offers a free continue, the second a paid
    /// one, and the third ends the run when nobody answers.
    /// </summary>
    [Fact]
    public void DeathsEndTheRunThenAFreeThenAPaidContinue()
    {
        Play.Run("tutorialOn", "0", "deathCounter", "2", "totalCoins", "500");
        Play.Do("send DeathTrigger OnTriggerEnter");
        Assert.Equal(MenuStates.ContinueMenu, MenuManager.Instance.currentMenuState);
        // Skip on the free continue puts the runner back in the HUD with input on and DeathCounter
        // reading 4.
        Assert.Equal("Free Continue", Play.Text("ContinueTitle"));
        Play.Do("send ContinueMenu SkipClicked");
        Assert.Equal(MenuStates.HUD, MenuManager.Instance.currentMenuState);
        Assert.True(GameManager.Instance.Player.enablePlayerInput);
        Assert.Equal(4, DataManager.Instance.DeathCounter);

        // With 250 coins spawned and no paid continue yet, the price rounds up to the next
        // hundred: 300.
        Play.Do("set GameManager GameManager CoinsSpawnedInLevel 250", "send DeathTrigger OnTriggerEnter");
        Assert.Equal("Continue?", Play.Text("ContinueTitle"));
        Assert.Equal("300", Play.Text("ContinuePrice"));
        // Paying takes 500 - 300 = 200 coins, and after about three seconds the run is back in
        // playingGame.
        Play.Do("send ContinueMenu ContinueClicked");
        Assert.Equal(200, StatsManager.Instance.TotalGoldCoins);
        Play.Do("wait 3.1");
        Assert.Equal(MenuStates.HUD, MenuManager.Instance.currentMenuState);
        Assert.Equal("playingGame", GameManager.Instance.currentState.Name);

        Play.Do("send DeathTrigger OnTriggerEnter");
        // After one paid continue the same 300 base is multiplied by 2, giving 600.
        Assert.Equal("600", Play.Text("ContinuePrice"));
        // Waiting 3.1 seconds without choosing ends the run, returns to the main menu and counts
        // one game played.
        Play.Do("wait 3.1");
        Assert.Equal(MenuStates.MainMenu, MenuManager.Instance.currentMenuState);
        Assert.Equal(1, StatsManager.Instance.TotalGamesPlayed);
    }

    /// <summary>
    /// Signing in first makes the end of the run submit the score and unlock an achievement as well
    /// as storing the stats.
    /// </summary>
    [Fact]
    public void EndOfRunRecordsAndSavesStatsAndSendsTheScoreWhenSignedIn()
    {
        Play.Start("tutorialOn", "0", "highScore", "500");
        Play.Do("send MainMenu AchievmentsClicked", "send MainMenu PlayGameClicked", "set DataManager DataManager thisRunScore 800",
            "set Player Playr distanceTravelled 250", "set GameManager GameManager CoinsCollected 30", "send DeathTrigger OnTriggerEnter");

        Assert.Equal(MenuStates.MainMenu, MenuManager.Instance.currentMenuState);
        StatsManager stats = StatsManager.Instance;
        // The order is HighestScore, TotalGoldCoins, MostCoinsPicked, LongestRun,
        // TotalDistanceCovered, TotalGamesPlayed, TotalScores; the 800 score beats the stored 500,
        // so it becomes the best.
        Assert.Equal(new long[] { 800, 30, 30, 250, 250, 1, 800 }, new long[] { stats.HighestScore, stats.TotalGoldCoins,
            stats.MostCoinsPicked, stats.LongestRun, stats.TotalDistanceCovered, stats.TotalGamesPlayed, stats.TotalScores });
        Assert.True(GameManager.Instance.HighScoreWasAchived);
        Assert.Equal(800, PlayerPrefs.GetInt("highScore"));
        Assert.Equal(1, PlayerPrefs.GetInt("gamesPlayed"));
        // totalScores is read back as a string, not an int, as the stats screen test relies on for
        // totals past the int range.
        Assert.Equal("800", PlayerPrefs.GetString("totalScores"));
        Assert.Equal(800, GooglePlayCenterWrapper.submittedScores[GooglePlayCenterWrapper.leaderboard_kill_board]);
        Assert.Equal(new[] { "YOUR_ACHIEVEMENT_ID_01" }, GooglePlayCenterWrapper.unlockedAchievements);

        // After a restart, the stored best reaches the next threshold even when this game does not beat it.
        PlayerPrefs.SetInt("highScore", 7000);
        // Program.Start keeps the 7000 written above, so the restarted game reads it as the stored
        // best.
        Program.Start();
        Play.Do("send MainMenu AchievmentsClicked", "send MainMenu PlayGameClicked", "send DeathTrigger OnTriggerEnter");
        // After the restart the list holds only the second achievement, unlocked by the stored
        // 7000 although this game's score is 0.
        Assert.Equal(new[] { "YOUR_ACHIEVEMENT_ID_02" }, GooglePlayCenterWrapper.unlockedAchievements);
    }

    /// <summary>
    /// The stats screen adds thousands separators and an "m" suffix for distances, and shows a
    /// total beyond the int range.
    /// </summary>
    [Fact]
    public void StatsScreenShowsTheSavedFigures()
    {
        Play.Start("highScore", "12345", "longestRun", "900", "totalDistance", "4000", "gamesPlayed", "7", "totalCoins", "321", "mostCoins", "99");
        // totalScores is set as a string after Play.Start, which can seed only ints, and
        // 5000000000 does not fit in an int.
        PlayerPrefs.SetString("totalScores", "5000000000");
        // A second start reads the string along with the int prefs seeded above.
        Program.Start();
        Play.Do("send MainMenu StatsClicked");
        Assert.Equal(new[] { "12,345", "900m", "4,000m", "7", "321", "99", "5,000,000,000" }, new[] { Play.Text("HighestScore"),
            Play.Text("LongestRun"), Play.Text("TotalDistance"), Play.Text("GamesPlayed"), Play.Text("TotalCoins"), Play.Text("MostCoins"), Play.Text("TotalScores") });
    }

    /// <summary>
    /// Options opened in the middle of a tutorial run store both volumes, turn the tutorial and
    /// friend marker off, and Back resumes a normal game.
    /// </summary>
    [Fact]
    public void OptionsKeepVolumesAndSwitchesAndCancelARunningTutorial()
    {
        Play.Run();
        // After 1.5 seconds the tutorial run is under way; the options menu is opened by setting
        // the menu state directly.
        Play.Do("wait 1.5", "set MenuManager MenuManager currentMenuState OptionsMenu");
        Assert.False(Play.Active("TestGUIButton"));
        // Tutorial switch 0 cancels the running tutorial, which is why the game comes back in
        // playingGame with Rooftops segments.
        Play.Do("slider MusicBar 0.4", "slider SoundBar 0.6", "slider TutorialSwitch 0", "slider FriendMarkerSwitch 0", "send OptionsMenu BackBtnClicked");

        Assert.Equal(MenuStates.HUD, MenuManager.Instance.currentMenuState);
        Assert.Equal("playingGame", GameManager.Instance.currentState.Name);
        Assert.Equal("Rooftops", SegmentsGenerator.Instance.SegmentCategories[0].Name);
        Assert.Equal(0.4f, SoundsManager.Instance.musicVolume);
        Assert.Equal(0.6f, SoundsManager.Instance.soundEffectsVolume);
        Assert.Equal(0.4f, PlayerPrefs.GetFloat("musicValue"));
        Assert.Equal(0, PlayerPrefs.GetInt("tutorialOn"));
        Assert.False(DataManager.Instance.isFriendMarkerOn);

        // The debug button shows only with ShowDebugGUI on, and reopening options keeps the music
        // slider at the saved 0.4.
        Play.Do("set MenuManager MenuManager ShowDebugGUI true", "set MenuManager MenuManager currentMenuState OptionsMenu");
        Assert.True(Play.Active("TestGUIButton"));
        Assert.Equal(0.4f, Play.Get<UISlider>("MusicBar").sliderValue);
    }

    /// <summary>
    /// 6600 coins pay for one resurrection and one boost, costing 1500 together and leaving 5100,
    /// with the first character marked active.
    /// </summary>
    [Fact]
    public void StoreBuysUtilitiesAndUpgradesPowerUpsToTheMaximum()
    {
        Play.Start("totalCoins", "6600");
        Play.Do("send MainMenu StoreClicked", "send StoreMenu ResurrectionClicked", "send StoreMenu BoostClicked");
        Assert.Equal(new[] { "1", "1", "5,100" }, new[] { Play.Text("WingsCount"), Play.Text("BoostCount"), Play.Text("StoreCoins") });
        Assert.Equal("2500", Play.Text("MegaBoostPrice"));
        Assert.Equal("Currently Active", Play.Text("FirstCharacterPrice"));

        // Six magnet clicks stop at 5 upgrades; 5100 - 100 shows the five cost 5000, the full
        // upgrade earns achievement 2, and the sixth click shows no popup.
        for (int i = 0; i < 6; i++) Play.Do("send StoreMenu MagnetClicked");
        Assert.Equal(5, DataManager.Instance.GetPowerUpData(PowerUpTypes.CoinMagnet).purchaseCount);
        Assert.Equal(100, DataManager.Instance.GetTotalCoins());
        Assert.True(AchievementManager.Instance.achievements[2].Earned);
        Assert.False(Play.Active("PopUpMenu"));

        // With 100 coins the mega boost at 2500 is not bought and a small Ok popup shows; from
        // there Get More Coins opens MoreCoins.
        Play.Do("send StoreMenu MegaBoostClicked");
        Assert.Equal("0", Play.Text("MegaBoostCount"));
        Assert.True(Play.Active("SmallOk"));
        Play.Do("send PopUpMenu OkBtnClicked", "send StoreMenu GetMoreCoinsClicked");
        Assert.Equal(MenuStates.MoreCoins, MenuManager.Instance.currentMenuState);

        // Under a UI root that is not at the origin, the store goes back to its own place when hidden.
        Engine.Clear();
        // The scene is rebuilt with UIRoot raised 40 units, and the store must still come back to
        // local position zero when Back hides it.
        Engine.Load(() =>
        {
            GameScene.Build();
            Play.Find("UIRoot").transform.localPosition = new Vector3(0, 40, 0);
        });
        Play.Do("send MainMenu StoreClicked", "send StoreMenu BackBtnClicked");
        Assert.Equal(Vector3.zero, Play.Find("StoreMenu").transform.localPosition);
    }

    /// <summary>
    /// A package whose price is a single space hides its slot, a free video adds 200 coins, and a
    /// package adds coins only when the purchase answers as paid.
    /// </summary>
    [Fact]
    public void MoreCoinsShowsPricesSellsPackagesAndRewardsVideos()
    {
        Play.Start("totalCoins", "100");
        // Only two price entries are given: Package1 shows "$0.99", Package2 is hidden by its
        // blank price, and Package4 is hidden as well.
        DataManager.Instance.packagesPricesData = new[] { new PackagePriceData { price = "$0.99" }, new PackagePriceData { price = " " } };
        Play.Do("send MainMenu MoreCoinsClicked");
        Assert.Equal("$0.99", Play.Text("Package1Price"));
        Assert.False(Play.Active("Package2") || Play.Active("Package4"));

        Play.Do("send MoreCoinsMenu WatchVedioClicked");
        // The video takes the total from 100 to 300.
        Assert.Equal(300, DataManager.Instance.GetTotalCoins());
        Play.Do("send MoreCoinsMenu CoinsPackage1Clicked");
        Assert.Equal(300, DataManager.Instance.GetTotalCoins());
        GSSInAppPurchases.answerPaid = true;
        // With answerPaid set, package 2 adds 10000: 300 + 10000 = 10300, shown as "10,300" and
        // still there after a restart.
        Play.Do("send MoreCoinsMenu CoinsPackage2Clicked");
        Assert.Equal(10300, DataManager.Instance.GetTotalCoins());
        Assert.Equal("10,300", Play.Text("MoreCoinsTotal"));
        Program.Start();
        Assert.Equal(10300, DataManager.Instance.GetTotalCoins());

        // A menu destroyed and made again rewards a video once.
        Play.Do("send MainMenu MoreCoinsClicked");
        // The menu is cloned and the original destroyed, so the video message goes to
        // "MoreCoinsMenu(Clone)" and must add 200 just once: 10300 + 200 = 10500.
        Object.Instantiate(Play.Find("MoreCoinsMenu"));
        Object.Destroy(Play.Find("MoreCoinsMenu"));
        Play.Do("send MoreCoinsMenu(Clone) WatchVedioClicked");
        Assert.Equal(10500, DataManager.Instance.GetTotalCoins());
    }

    /// <summary>
    /// The debug GUI drives objectives: Complete, Skip and Complete earn achievements 0 and 2 but
    /// not 1, each earned one adds 1 to the base multiplier of 10, and Uncomplete takes one back.
    /// </summary>
    [Fact]
    public void ObjectivesListDescriptionsAndTheDebugGuiChangesThem()
    {
        Play.Start();
        Play.Do("set MenuManager MenuManager ShowDebugGUI true", "set MenuManager MenuManager currentMenuState ObjectivesMenu", "gui ResetObjectives");
        Transform first = Play.Find("ObjectivesGrid").transform.GetChild(0);
        // The description is matched as written, double space included.
        Assert.Equal("Use a  Powerup", first.GetChild(1).GetComponent<UILabel>().text);
        Play.Do("gui Obj Complete", "gui SkipObjective", "gui Obj Complete");
        Assert.True(AchievementManager.Instance.achievements[0].Earned);
        Assert.False(AchievementManager.Instance.achievements[1].Earned);
        Assert.True(AchievementManager.Instance.achievements[2].Earned);
        Assert.Equal(12, DataManager.Instance.GetMultiplier());
        // A short wait lets the first entry's completed mark turn on before it is read.
        Play.Do("wait 0.1");
        Assert.True(first.GetChild(2).gameObject.activeSelf);

        Play.Do("gui Obj Uncomplete");
        Assert.False(AchievementManager.Instance.achievements[2].Earned);
        Assert.Equal(11, DataManager.Instance.GetMultiplier());
        Play.Do("send ObjectivesMenu BackBtnClicked");
        Assert.Equal(MenuStates.MainMenu, MenuManager.Instance.currentMenuState);
    }

    /// <summary>
    /// A saved achievement3 of 1 shows a multiplier of 11 and marks the fourth grid entry, "Fully
    /// Upgrade Shadow Form Powerup", as complete.
    /// </summary>
    [Fact]
    public void ObjectivesCompletedShowsEntriesAndTheMultiplier()
    {
        Play.Start("achievement3", "1");
        Play.Do("set MenuManager MenuManager currentMenuState ObjectivesCompletedMenu", "wait 0.2");
        Assert.Equal("11", Play.Text("CompletedMultiplier"));
        GameObject entry = Play.Find("CompletedGrid").transform.GetChild(3).gameObject;
        Assert.Equal("Fully Upgrade Shadow Form Powerup", entry.transform.GetChild(1).GetComponent<UILabel>().text);
        Assert.True(entry.transform.GetChild(2).gameObject.activeInHierarchy);
    }

    /// <summary>
    /// Run music pauses behind the pause menu and comes back on resume; footsteps and alternate
    /// sounds play, effects pause and resume together, and death swaps run music for the menu
    /// music.
    /// </summary>
    [Fact]
    public void SoundsPlayMusicMenuSoundsFootstepsAndAlternatives()
    {
        Play.Run("tutorialOn", "0");
        Assert.Contains("NinjaRun1", Play.Sounds());
        Play.Do("send HUDMenu PauseButtonClicked");
        Assert.DoesNotContain("NinjaRun1", Play.Sounds());
        Assert.Contains("ButtonClickSound", Play.Sounds());
        Play.Do("send PauseMenu ResumeClicked");
        Assert.Contains("NinjaRun1", Play.Sounds());

        Play.Do("send SoundsManager PlayFootStepSound WoodFootSteps");
        Assert.Contains(Play.Sounds(), s => s.StartsWith("WoodStep"));
        // With shouldCheckAlternateSoundFirst set and OnEnable sent again, a Trip request plays
        // the AlternativeTrip clip.
        Play.Do("set Player PlayerCharacter shouldCheckAlternateSoundFirst true", "send Player OnEnable", "send SoundsManager PlaySound Trip");
        Assert.Contains("AlternativeTrip", Play.Sounds());
        Play.Do("send SoundsManager PauseAllSoundEffects");
        Assert.DoesNotContain("AlternativeTrip", Play.Sounds());
        Play.Do("send SoundsManager UnpauseAllSoundEffects");
        Assert.Contains("AlternativeTrip", Play.Sounds());
        Play.Do("send DeathTrigger OnTriggerEnter", "wait 0.1");
        Assert.DoesNotContain("NinjaRun1", Play.Sounds());
        Assert.True(Play.Active("MainMenuMusic"));
        SoundsManager.Instance.StopAllSounds();
        Assert.Empty(Play.Sounds());
    }

    /// <summary>
    /// Entering the pivot trigger allows turning and flags the segment; staying with a Right turn
    /// enables only the right turn trigger; the tripping trigger disables tripping while inside;
    /// the animations trigger allows a trick jump only inside it.
    /// </summary>
    [Fact]
    public void WorldTriggersTurnTripJumpAndAnimate()
    {
        Play.Run("tutorialOn", "0");
        Playr runner = GameManager.Instance.Player;
        Play.Do("send PivotTrigger OnTriggerEnter");
        Assert.True(runner.allowTurnInput);
        Assert.True(Play.Get<Segment>("Segment").isInPivotTrigger);
        Play.Do("set Player Playr TurningDirection Right", "send PivotTrigger OnTriggerStay");
        Assert.True(Play.Find("RightTurnTrigger").activeSelf);
        Assert.False(Play.Find("LeftTurnTrigger").activeSelf);

        Play.Do("send DisableTrippingTrigger OnTriggerEnter");
        Assert.False(runner.IsTrippingEnable);
        Play.Do("send DisableTrippingTrigger OnTriggerExit");
        Assert.True(runner.IsTrippingEnable);

        Play.Do("send AnimationsTrigger OnTriggerEnter", "send Player Jump", "wait 0.5", "send JumpTrigger OnTriggerEnter", "wait 0.5");
        Assert.True(runner.IsDoingTrickJump());
        Play.Do("send AnimationsTrigger OnTriggerExit");
        Assert.False(runner.IsDoingTrickJump());

        // Death withdraws turn input and, with no deathCounter seeded, ends the run at once.
        Play.Do("send DeathTrigger OnTriggerEnter");
        Assert.False(runner.allowTurnInput);
        Assert.Equal(MenuStates.MainMenu, MenuManager.Instance.currentMenuState);
    }

    /// <summary>
    /// The player character starts with its boost fire off and its own material instance, the
    /// camera follows the player, and UIRoot scales to the screen.
    /// </summary>
    [Fact]
    public void CameraFollowsScreenFixAndPlayerCharacter()
    {
        Play.Start();
        PlayerCharacter character = Play.Get<PlayerCharacter>("Player");
        Assert.False(character.boostFireObj.activeSelf);
        Assert.NotSame(Play.Get<Renderer>("Model").sharedMaterial, character.PlayerMaterial);
        Play.Do("set Player Transform localPosition 1,0,10");
        // Player at (1, 0, 10) puts the camera at (1, 3, 4), an offset of (0, 3, -6); the vectors
        // are compared as text, which rounds small float differences away.
        Assert.Equal(new Vector3(1, 3, 4).ToString(), Play.Find("MainCamera").transform.position.ToString());

        // Each row is width, height and expected scale in thousandths: both tall screens of the
        // same shape give 0.845, and the wide screen gives 1.
        foreach (int[] screen in new[] { new[] { 640, 1136, 845 }, new[] { 320, 568, 845 }, new[] { 1136, 640, 1000 } })
        {
            Play.Do("screen " + screen[0] + " " + screen[1]);
            Assert.Equal(screen[2] / 1000f, Play.Find("UIRoot").transform.localScale.x);
        }
        Assert.Equal(1f, Play.Find("StoreScroll").transform.localScale.x);
    }

    /// <summary>
    /// New Game during the tutorial starts a normal unpaused game but leaves isTutorialOn set,
    /// while Skip Tutorial also stores tutorialOn = 0, turns off the cut-scene camera and runs in
    /// auto mode for about two seconds.
    /// </summary>
    [Fact]
    public void SkippingTheTutorialRestoresTheGameAndSavesItDoneAndNewGameCancelsIt()
    {
        Play.Run();
        Play.Do("wait 1.5", "send HUDMenu PauseButtonClicked", "send PauseMenu NewGameClicked", "send PopUpMenu YesBtnClicked");
        Assert.Equal("Rooftops", SegmentsGenerator.Instance.SegmentCategories[0].Name);
        Assert.Equal("playingGame", GameManager.Instance.currentState.Name);
        Assert.False(DataManager.Instance.isGamePaused);
        Assert.True(DataManager.Instance.isTutorialOn);

        Play.Run();
        // Resetting the current lesson puts the player back in the LessonJump category before the
        // skip.
        Play.Do("wait 1.5", "send TutorialManager ResetCurrentLesson");
        Assert.Equal("LessonJump", SegmentsGenerator.Instance.CurrentPlayerCategory.Name);
        Play.Do("send HUDMenu SkipTutorialButtonClicked");

        Assert.Equal("Rooftops", SegmentsGenerator.Instance.SegmentCategories[0].Name);
        Assert.Equal("playingGame", GameManager.Instance.currentState.Name);
        Assert.Equal(0, PlayerPrefs.GetInt("tutorialOn"));
        Assert.False(Play.Get<Camera>("CutSceneCamera").enabled);
        Assert.True(GameManager.Instance.RunInAutoMode);
        Play.Do("wait 2.1");
        Assert.False(GameManager.Instance.RunInAutoMode);
        Assert.False(Play.Active("TutorialMessage"));
    }

    /// <summary>
    /// DecreaseGoldCoins writes totalCoins at once (1000 - 300 = 700), while UpdateTotalGold
    /// changes only memory until SaveStatsToPlayerPrefs, so the restart reads 700 + 50 = 750.
    /// </summary>
    [Fact]
    public void StatsManagerSpendsEarnsAndSavesGold()
    {
        Play.Start("totalCoins", "1000");
        StatsManager stats = StatsManager.Instance;
        stats.DecreaseGoldCoins(300);
        Assert.Equal(700, PlayerPrefs.GetInt("totalCoins"));
        stats.UpdateTotalGold(50);
        Assert.Equal(700, PlayerPrefs.GetInt("totalCoins"));
        stats.SaveStatsToPlayerPrefs();
        Program.Start();
        Assert.Equal(750, StatsManager.Instance.TotalGoldCoins);
    }
}
