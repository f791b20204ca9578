/*
 * Checks the rules under the player-facing jobs: continue pricing, death handling, stats and
 * achievements, purchases, the sound channels, the triggers, menu state changes and the loading
 * callback. Most tests start with Play.Start or Play.Run and seeded int prefs, then call manager
 * methods directly or send host commands and read singletons, prefs and scene objects. Die sends
 * the death trigger, and seeding deathCounter and totalCoins sets how a death is handled and what
 * the player can pay. Program.Start without Play.Start keeps the stored prefs, which the
 * save-and-restart checks rely on.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// The rules, branches and error paths that the jobs rest on.
/// </summary>
public class RuleTests
{
    /// <summary>
    /// Sends OnTriggerEnter to the scene's DeathTrigger, as a runner hitting it would.
    /// </summary>
    static void Die()
    {
        Play.Do("send DeathTrigger OnTriggerEnter");
    }

    /// <summary>
    /// Each row is coins spawned, continues already used and the expected price; the base is the
    /// next hundred strictly above the spawned coins, times continues used plus one.
    /// </summary>
    [Fact]
    public void ContinuePriceRoundsUpToTheNextHundredAndGrowsWithEachContinue()
    {
        Play.Run("tutorialOn", "0", "deathCounter", "4", "totalCoins", "100000");
        // 0 gives 100; 300 gives 400, not 300; 250 with two continues used gives 300 × 3 = 900.
        foreach (int[] c in new[] { new[] { 0, 0, 100 }, new[] { 300, 0, 400 }, new[] { 250, 2, 900 } })
        {
            Play.Do("set GameManager GameManager CoinsSpawnedInLevel " + c[0], "set DataManager DataManager continueCount " + c[1]);
            Die();
            Assert.Equal(c[2].ToString(), Play.Text("ContinuePrice"));
            Play.Do("send ContinueMenu ContinueClicked");
            // Each paid continue adds one to continueCount.
            Assert.Equal(c[1] + 1, DataManager.Instance.continueCount);
        }
        // The three prices, 100 + 400 + 900 = 1400, come off the 100000 coins.
        Assert.Equal(100000 - 100 - 400 - 900, StatsManager.Instance.TotalGoldCoins);
    }

    /// <summary>
    /// Without a seeded deathCounter the first death ends the run at once and stores deathCounter =
    /// 1, and a second death sent on the main menu is not counted.
    /// </summary>
    [Fact]
    public void EarlyDeathsEndTheRunAtOnce()
    {
        Play.Run("tutorialOn", "0");
        Die();
        Assert.Equal(MenuStates.MainMenu, MenuManager.Instance.currentMenuState);
        Assert.Equal(1, DataManager.Instance.DeathCounter);
        Assert.Equal(1, PlayerPrefs.GetInt("deathCounter"));
        Assert.False(Play.Active("ContinueMenu"));
        Die();
        Assert.Equal(1, DataManager.Instance.DeathCounter);
    }

    /// <summary>
    /// With 50 coins no continue can be paid: count and coins stay, a small popup offers more
    /// coins, and while it shows the continue timeout does not end the run.
    /// </summary>
    [Fact]
    public void ContinueShortOfCoinsKeepsTheCountAndThePopupHoldsTheEnd()
    {
        Play.Run("tutorialOn", "0", "deathCounter", "5", "totalCoins", "50");
        Die();
        Play.Do("send ContinueMenu ContinueClicked");
        Assert.Equal(0, DataManager.Instance.continueCount);
        Assert.Equal(50, StatsManager.Instance.TotalGoldCoins);
        Assert.Equal("You don't have enough coins, get more?", Play.Text("SmallMessage"));
        Play.Do("wait 3.2");
        Assert.Equal(MenuStates.ContinueMenu, MenuManager.Instance.currentMenuState);
        // No ends the run on the main menu; in the next run Yes goes to the More Coins screen
        // instead.
        Play.Do("send PopUpMenu NoBtnClicked");
        Assert.Equal(MenuStates.MainMenu, MenuManager.Instance.currentMenuState);

        Play.Do("send MainMenu PlayGameClicked");
        Die();
        Play.Do("send ContinueMenu ContinueClicked", "send PopUpMenu YesBtnClicked");
        Assert.Equal(MenuStates.MoreCoins, MenuManager.Instance.currentMenuState);
    }

    /// <summary>
    /// The flag is set only when a new score beats the stored best: 100 over nothing is not
    /// flagged, 150 over 100 is, and 120 afterwards clears it; coins and longest run also keep
    /// their maximum, 40 and 70.
    /// </summary>
    [Fact]
    public void HighScoreIsFlaggedOnlyWhenAnEarlierBestIsBeaten()
    {
        Play.Start();
        StatsManager stats = StatsManager.Instance;
        stats.UpdateHighScore(100);
        Assert.False(GameManager.Instance.HighScoreWasAchived);
        Assert.Equal(100, stats.HighestScore);
        stats.UpdateHighScore(150);
        Assert.True(GameManager.Instance.HighScoreWasAchived);
        stats.UpdateHighScore(120);
        Assert.False(GameManager.Instance.HighScoreWasAchived);
        Assert.Equal(150, stats.HighestScore);
        stats.UpdateMostCoinsPicked(40);
        stats.UpdateMostCoinsPicked(30);
        stats.UpdateLongestRun(70);
        stats.UpdateLongestRun(60);
        Assert.Equal(new[] { 40, 70 }, new[] { stats.MostCoinsPicked, stats.LongestRun });
    }

    /// <summary>
    /// Two int.MaxValue additions overflow an int, yet the total comes back after a save and
    /// restart as 2 × int.MaxValue, 4294967294.
    /// </summary>
    [Fact]
    public void TotalScoresPassTheIntRangeAndSurviveASave()
    {
        Play.Start();
        StatsManager.Instance.IncreaseTotalScore(int.MaxValue);
        StatsManager.Instance.IncreaseTotalScore(int.MaxValue);
        StatsManager.Instance.SaveStatsToPlayerPrefs();
        Program.Start();
        Assert.Equal(2L * int.MaxValue, StatsManager.Instance.TotalScores);
    }

    /// <summary>
    /// Signed in with a 7000 best, each save unlocks the next achievement: four saves unlock three,
    /// and the fourth adds nothing.
    /// </summary>
    [Fact]
    public void SignedInSavesUnlockOneAchievementEach()
    {
        Play.Start();
        GooglePlayCenterWrapper.beginSignIn();
        StatsManager stats = StatsManager.Instance;
        stats.UpdateHighScore(7000);
        stats.SaveHighScoreToPlayerPrefs();
        stats.SaveHighScoreToPlayerPrefs();
        stats.SaveHighScoreToPlayerPrefs();
        stats.SaveHighScoreToPlayerPrefs();
        Assert.Equal(new[] { "YOUR_ACHIEVEMENT_ID_01", "YOUR_ACHIEVEMENT_ID_02", "YOUR_ACHIEVEMENT_ID_03" }, GooglePlayCenterWrapper.unlockedAchievements);
        Assert.Equal(7000, GooglePlayCenterWrapper.submittedScores["YOUR_LEADERBOARD_ID"]);
    }

    /// <summary>
    /// The multiplier starts at 10: taking 15 gives -5 and adding 15 restores 10; completing the
    /// same achievement twice adds 1 once, giving 11, which survives a restart and returns to 10
    /// when all achievements are reset.
    /// </summary>
    [Fact]
    public void ObjectivesMoveTheMultiplierAndItComesBackAfterARestart()
    {
        Play.Start();
        StatsManager.Instance.DecreaseMutiplyer(15);
        Assert.Equal(-5, DataManager.Instance.GetMultiplier());
        StatsManager.Instance.IncreaseMutiplyer(15);
        AchievementManager.Instance.SetAchievmentCompleted("Fully Upgrade  Stars Powerup");
        AchievementManager.Instance.SetAchievmentCompleted("Fully Upgrade  Stars Powerup");
        Assert.Equal(11, DataManager.Instance.GetMultiplier());
        Assert.Equal("Fully Upgrade  Stars Powerup", Play.Text("AchievementMessage"));
        Assert.Same(AchievementManager.Instance.achievements[5], DataManager.Instance.GetRecentAchievments().Single());
        Assert.Same(AchievementManager.Instance.achievements[0], DataManager.Instance.GetNextAchievement());

        Program.Start();
        Assert.Equal(11, DataManager.Instance.GetMultiplier());
        AchievementManager.Instance.ResetAllAchievementsToUnEarned();
        Assert.Equal(10, DataManager.Instance.GetMultiplier());
    }

    /// <summary>
    /// Menu sounds rotate over sources 2, 3 and 4: click, opening and countdown fill them in turn,
    /// and the fourth sound, GameOver, replaces the click in source 2.
    /// </summary>
    [Fact]
    public void MenuSoundsRotateOverThreeSources()
    {
        Play.Start();
        AudioSource[] sources = SoundsManager.Instance.GetComponents<AudioSource>();
        SoundsManager.Instance.StopAllSounds();
        foreach (SoundsManager.LevelSoundsEnum id in new[] { SoundsManager.LevelSoundsEnum.ButtonClickSound, SoundsManager.LevelSoundsEnum.MenuOpeningSound,
            SoundsManager.LevelSoundsEnum.CountDown, SoundsManager.LevelSoundsEnum.GameOver })
            SoundsManager.Instance.PlayMenuSoundEffects(id);
        Assert.Equal(new[] { "GameOver", "MenuOpeningSound", "CountDown" }, sources.Skip(2).Take(3).Select(s => s.clip.name));
        Assert.True(sources.Skip(2).Take(3).All(s => s.isPlaying));
    }

    /// <summary>
    /// An effect takes a free source: passing true twice does not stack a second Trip, a repeat
    /// Trip takes another, HitObstacle takes the last, and BreakVase plays only after stopping Trip
    /// frees sources.
    /// </summary>
    [Fact]
    public void EffectsTakeFreeSourcesWithoutStacking()
    {
        Play.Start();
        SoundsManager sounds = SoundsManager.Instance;
        sounds.PlaySoundEffect(SoundsManager.LevelSoundsEnum.Trip, true);
        sounds.PlaySoundEffect(SoundsManager.LevelSoundsEnum.Trip, true);
        Assert.Single(Play.Sounds(), "Trip");
        sounds.PlaySoundWithRepeat(SoundsManager.LevelSoundsEnum.Trip);
        sounds.PlaySoundEffect(SoundsManager.LevelSoundsEnum.HitObstacle);
        sounds.PlaySoundEffect(SoundsManager.LevelSoundsEnum.BreakVase);
        Assert.Equal(new[] { "Trip", "Trip", "HitObstacle" }, Play.Sounds().Skip(Play.Sounds().Length - 3));
        Assert.DoesNotContain("BreakVase", Play.Sounds());
        sounds.StopSound(SoundsManager.LevelSoundsEnum.Trip);
        sounds.PlaySoundEffect(SoundsManager.LevelSoundsEnum.BreakVase);
        Assert.Contains("BreakVase", Play.Sounds());
    }

    /// <summary>
    /// New music starts on the other source and crossfades: halfway through both are near 0.5, and
    /// after about a second the new source is at 1 and the old at 0 or below.
    /// </summary>
    [Fact]
    public void NewMusicCrossfadesFromTheOtherChannel()
    {
        Play.Run("tutorialOn", "0");
        AudioSource[] sources = SoundsManager.Instance.GetComponents<AudioSource>();
        Play.Do("wait 1.2");
        Assert.Equal(1f, sources[0].volume);
        SoundsManager.Instance.PlayBackgroundMusic(SoundsManager.BackgroundMusicSoundsEnum.NinjaRun2);
        Play.Do("wait 0.5");
        Assert.Equal("NinjaRun2", sources[1].clip.name);
        Assert.InRange(sources[1].volume, 0.4f, 0.6f);
        Assert.InRange(sources[0].volume, 0.4f, 0.6f);
        Play.Do("wait 0.6");
        Assert.Equal(1f, sources[1].volume);
        Assert.True(sources[0].volume <= 0);
    }

    /// <summary>
    /// With deathCounter 9, each pass of the loop sets just one of auto mode, a turbo power-up, a
    /// falling state or enableDeathTrigger, and none of these deaths count.
    /// </summary>
    [Fact]
    public void DeathTriggerKillsOnlyAVulnerableRunnerOnce()
    {
        Play.Run("tutorialOn", "0", "deathCounter", "9");
        string[] guards = { "RunInAutoMode", "TurboRun", "currentState", "enableDeathTrigger" };
        foreach (string guard in guards)
        {
            PowerUpsManager.Instance.PickedPowerUp(PowerUpTypes.TurboRun, guard == "TurboRun" ? 5 : 0);
            Play.Do("set GameManager GameManager RunInAutoMode " + (guard == "RunInAutoMode"), "set GameManager GameManager enableDeathTrigger " + (guard == "enableDeathTrigger"),
                "set Player Playr currentState " + (guard == "currentState" ? "Falling" : "Running"), "send DeathTrigger OnTriggerEnter");
            Assert.Equal(9, DataManager.Instance.DeathCounter);
        }
        Play.Do("set GameManager GameManager enableDeathTrigger false");
        // Invisibility keeps the dead drop trigger from counting, and a collider other than the
        // runner's does not count either.
        PowerUpsManager.Instance.PickedPowerUp(PowerUpTypes.Invisibility, 5);
        Play.Do("send DeadDropTrigger OnTriggerEnter");
        Assert.Equal(9, DataManager.Instance.DeathCounter);
        Play.Find("DeathTrigger").SendMessage("OnTriggerEnter", Play.Get<Collider>("MainCamera") ?? Play.Find("MainCamera").AddComponent<Collider>());
        Assert.Equal(9, DataManager.Instance.DeathCounter);

        // An active resurrection absorbs the death and clears enableDeathTrigger.
        PowerUpsManager.Instance.PickedPowerUp(PowerUpTypes.Ressurection, 5);
        Play.Do("send DeathTrigger OnTriggerEnter");
        Assert.Equal(9, DataManager.Instance.DeathCounter);
        Assert.False(GameManager.Instance.enableDeathTrigger);

        // With resurrection over, two death messages in a row count once: 9 becomes 10 and
        // enableDeathTrigger is set again.
        PowerUpsManager.Instance.PickedPowerUp(PowerUpTypes.Ressurection, 0);
        Play.Do("send DeathTrigger OnTriggerEnter", "send DeathTrigger OnTriggerEnter");
        Assert.Equal(10, DataManager.Instance.DeathCounter);
        Assert.True(GameManager.Instance.enableDeathTrigger);
    }

    /// <summary>
    /// A second entry into the pivot trigger does not give back turn input taken away after the
    /// first, and in auto mode the turn is made once, to the left, with a later Right turn enabling
    /// nothing.
    /// </summary>
    [Fact]
    public void PivotTriggerActsOnceAndAutoTurnsOnce()
    {
        Play.Run("tutorialOn", "0");
        Playr runner = GameManager.Instance.Player;
        Play.Do("send PivotTrigger OnTriggerEnter", "set Player Playr allowTurnInput false", "send PivotTrigger OnTriggerEnter", "send PivotTrigger OnTriggerStay");
        Assert.False(runner.allowTurnInput);

        Play.Do("set GameManager GameManager RunInAutoMode true", "send PivotTrigger OnTriggerStay");
        Assert.Equal(Segment.TurnDirections.Left, runner.TurningDirection);
        Assert.True(Play.Find("LeftTurnTrigger").activeSelf);
        Play.Do("set Player Playr TurningDirection Right", "send PivotTrigger OnTriggerStay");
        Assert.Equal(Segment.TurnDirections.Right, runner.TurningDirection);
        Assert.False(Play.Find("RightTurnTrigger").activeSelf);
    }

    /// <summary>
    /// Pausing records HUD as the previous state and ShowPreviousMenu returns to it; setting
    /// ContinueMenu ends on the main menu with ContinueMenu as previous, and PreGameBoostMenu ends
    /// in a running game with nothing drawn by the GUI.
    /// </summary>
    [Fact]
    public void MenuBackAndAStateChangeFromInsideShowMenu()
    {
        Play.Run("tutorialOn", "0");
        Play.Do("send HUDMenu PauseButtonClicked");
        Assert.Equal(MenuStates.HUD, MenuManager.Instance.previousMenuState);
        MenuManager.Instance.ShowPreviousMenu();
        Assert.Equal(MenuStates.HUD, MenuManager.Instance.currentMenuState);
        Assert.False(Play.Active("PauseMenu"));

        MenuManager.Instance.currentMenuState = MenuStates.ContinueMenu;
        Assert.Equal(MenuStates.MainMenu, MenuManager.Instance.currentMenuState);
        Assert.Equal(MenuStates.ContinueMenu, MenuManager.Instance.previousMenuState);
        Assert.True(Play.Active("MainMenu"));
        Assert.False(Play.Active("ContinueMenu") || Play.Active("HUDMenu"));

        MenuManager.Instance.currentMenuState = MenuStates.PreGameBoostMenu;
        Assert.Equal(MenuStates.HUD, MenuManager.Instance.currentMenuState);
        Assert.Equal("playingGame", GameManager.Instance.currentState.Name);
        Assert.Empty(Engine.GUIDrawn);
    }

    /// <summary>
    /// NinjaDash at 999 coins fails with a popup; TurboRun, seeded full through powerUp3 = 5,
    /// neither charges nor shows a popup; CoinsValue stays at 0; SmokeAndMirrors costs 500, so a
    /// second one at 499 coins fails and utility0 stays 1.
    /// </summary>
    [Fact]
    public void PurchasesNeedTheCoinsAndUpgradesStopAtTheMaximum()
    {
        Play.Start("totalCoins", "999", "powerUp3", "5");
        DataManager data = DataManager.Instance;
        data.PurchaseUtility(UtilitiesTypes.NinjaDash);
        Assert.Equal(0, data.GetUtilityData(UtilitiesTypes.NinjaDash).purchasedCount);
        Assert.Equal(999, data.GetTotalCoins());
        Assert.True(Play.Active("PopUpMenu"));
        Play.Do("send PopUpMenu OkBtnClicked");

        data.PurchasePowerUp(PowerUpTypes.TurboRun);
        Assert.Equal(5, data.GetPowerUpData(PowerUpTypes.TurboRun).purchaseCount);
        Assert.Equal(999, data.GetTotalCoins());
        Assert.False(Play.Active("PopUpMenu"));
        data.PurchasePowerUp(PowerUpTypes.CoinsValue);
        Assert.Equal(0, data.GetPowerUpData(PowerUpTypes.CoinsValue).purchaseCount);

        data.PurchaseUtility(UtilitiesTypes.SmokeAndMirrors);
        data.PurchaseUtility(UtilitiesTypes.SmokeAndMirrors);
        Assert.Equal(499, data.GetTotalCoins());
        Assert.Equal(1, PlayerPrefs.GetInt("utility0"));
    }

    /// <summary>
    /// The callback fires when a load completes; a Close after that does not fire it again, while a
    /// Show with text and bar hidden followed by Close fires it a second time and leaves the bar
    /// full.
    /// </summary>
    [Fact]
    public void LoadingScreenCallsBackOnlyWhileShown()
    {
        Play.Start();
        int completed = 0;
        SimpleLoadingScreen.Instance.LoadingCompleted = () => completed++;
        Play.Do("wait 1.5");
        Assert.Equal(1, completed);
        SimpleLoadingScreen.Instance.Close();
        Assert.Equal(1, completed);
        SimpleLoadingScreen.Instance.Show();
        Assert.False(Play.Active("LoadingText") || Play.Active("ProgressBar"));
        SimpleLoadingScreen.Instance.Close();
        Assert.Equal(2, completed);
        Assert.Equal(1f, Play.Get<UISlider>("ProgressBar").sliderValue);
    }

    /// <summary>
    /// Without the tutorial, Play goes straight into the HUD and playingGame on Rooftops while the
    /// loading object is still shown.
    /// </summary>
    [Fact]
    public void PlayWithoutTutorialStartsAtOnceBehindTheLoadingScreen()
    {
        Play.Run("tutorialOn", "0");
        Assert.Equal(MenuStates.HUD, MenuManager.Instance.currentMenuState);
        Assert.Equal("playingGame", GameManager.Instance.currentState.Name);
        Assert.True(Play.Active("AdditiveLoadingObject"));
        Assert.Equal("Rooftops", SegmentsGenerator.Instance.SegmentCategories[0].Name);
    }

    /// <summary>
    /// Wings start only on a two tap with input on and the game in playingGame; a three tap,
    /// disabled input or the tutorial state do nothing, and the one owned wings is used up.
    /// </summary>
    [Fact]
    public void WingsNeedARunningGameOwnedWingsAndExactlyTwoTaps()
    {
        Play.Run("tutorialOn", "0", "utility0", "1");
        Play.Do("tap 3", "set Player Playr enablePlayerInput false", "tap 2");
        Assert.False(PowerUpsManager.Instance.IsRessurectionActivated);
        Play.Do("set Player Playr enablePlayerInput true", "set GameManager GameManager currentState playingTutorial", "tap 2");
        Assert.False(PowerUpsManager.Instance.IsRessurectionActivated);
        Play.Do("set GameManager GameManager currentState playingGame", "tap 2");
        Assert.True(PowerUpsManager.Instance.IsRessurectionActivated);
        Assert.Equal(0, DataManager.Instance.GetUtilityData(UtilitiesTypes.SmokeAndMirrors).purchasedCount);
    }

    /// <summary>
    /// Banners, dust and tutorial hints: the friend banner adds a line break before the name, and
    /// dust is parented to the player and blinks off at 0.2, on at 0.4 and off again by 1.1
    /// seconds.
    /// </summary>
    [Fact]
    public void HudBannersDustAndTutorialTexts()
    {
        Play.Run("tutorialOn", "0");
        HUDMenuScript hud = MenuManager.Instance.hudRef;
        hud.ShowHighScore();
        Assert.Equal("*High Score*", Play.Text("TopTitle"));
        hud.ShowFriendMakerTitle("Sam");
        Assert.Equal("You passed\nSam!", Play.Text("TopTitle"));

        hud.ShowDust(DustCategories.OnDeath);
        GameObject dust = Play.Find("Dust(Clone)");
        Assert.Same(GameManager.Instance.Player.transform, dust.transform.parent);
        Play.Do("wait 0.2");
        Assert.False(dust.activeSelf);
        Play.Do("wait 0.2");
        Assert.True(dust.activeSelf);
        Play.Do("wait 0.7");
        Assert.False(dust.activeSelf);

        // While the tutorial is off, the message and arrow calls show nothing; with it on they
        // show, and the message hides after its 1-second time.
        hud.ShowTutoiralMsg("Swipe up", 1f);
        hud.ShowArrow(TutorialArrowsOptions.Up);
        Assert.False(Play.Active("TutorialMessage") || Play.Active("UpArrow"));
        DataManager.Instance.isTutorialOn = true;
        hud.ShowTutoiralMsg("Swipe up", 1f);
        hud.ShowArrow(TutorialArrowsOptions.Up);
        Assert.Equal("Swipe up", Play.Text("TutorialMessage"));
        Assert.True(Play.Active("UpArrow"));
        Play.Do("wait 1.1");
        Assert.False(Play.Active("TutorialMessage"));

        // After a death and a skipped continue, ShowHighScore no longer shows the top title.
        Play.Do("set DataManager DataManager deathCounter 3", "send DeathTrigger OnTriggerEnter", "send ContinueMenu SkipClicked");
        hud.ShowHighScore();
        Assert.False(Play.Active("TopTitle"));
    }
}
