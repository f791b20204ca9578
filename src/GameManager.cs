/*
 * Drives the run lifecycle. StartRun resets the run fields of GameManager and DataManager, clears
 * this run's achievements, starts the runner and music, then enters a tutorial or a normal state.
 * States are GameState objects compared by Name, such as "inMenu", "playingTutorial" and
 * "playingGame". EndGame folds score, coins and distance into StatsManager, saves them, and
 * returns to the menu through ShowMainMenu, which also resets sound and the menu state. Update
 * watches TutorialManager for a cancelled tutorial.
 */
using UnityEngine;

/// <summary>
/// A named state of the game or of the runner.
/// </summary>
public class GameState
{
    public string Name;

    public GameState(string name)
    {
        Name = name;
    }
}

public class AchievementsProgressData
{
    public float NumberOfTripStartDistance;
}

/// <summary>
/// Starts, pauses and ends runs; the run's result goes into StatsManager.
/// </summary>
public class GameManager : MonoBehaviour
{
    static GameManager instance;

    public static GameManager Instance
    {
        get
        {
            if (instance == null && GameObject.Find("GameManager") != null)
            {
                instance = GameObject.Find("GameManager").GetComponent<GameManager>();
            }
            return instance;
        }
    }

    public Playr Player;
    /// <summary>
    /// A new object is created on each change, so code compares Name rather than references.
    /// </summary>
    public GameState currentState = new GameState("inMenu");
    public bool RunInAutoMode;
    public bool enableDeathTrigger;
    public int CoinsCollected;
    public int CoinsSpawnedInLevel;
    public bool HighScoreWasAchived;
    public bool tutorialAlreadyRunning;
    public AchievementsProgressData DataForAchievementsProgress = new AchievementsProgressData();

    public Playr PlayerController
    {
        get { return Player; }
    }

    /// <summary>
    /// A new run: run values reset, then a tutorial run while the tutorial is on, else a normal one.
    /// </summary>
    internal void StartRun()
    {
        DataManager data = DataManager.Instance;
        CoinsCollected = 0;
        CoinsSpawnedInLevel = 0;
        RunInAutoMode = false;
        enableDeathTrigger = false;
        HighScoreWasAchived = false;
        DataForAchievementsProgress.NumberOfTripStartDistance = 0;
        data.continueCount = 0;
        data.thisRunScore = 0;
        data.thisRunMultiplier = 1;
        data.isGamePaused = false;
        data.isGameWasResumed = false;
        // Cleared so that GetRecentAchievments reports only achievements earned in this run.
        AchievementManager.Instance.earnedThisRun.Clear();
        Player.StartRunning();
        SoundsManager.Instance.PlayBackgroundMusic();

        if (data.isTutorialOn)
        {
            currentState = new GameState("playingTutorial");
            tutorialAlreadyRunning = true;
            TutorialManager.Instance.Init();
        }
        else
        {
            SwitchToNormalGame();
        }
    }

    // A tutorial cancelled in a tutorial run (the pause menu's New game) goes on as a normal run.
    void Update()
    {
        TutorialManager tutorial = TutorialManager.Instance;
        if (tutorial != null && tutorial.tutorialCancelled)
        {
            // The flag is cleared before the state check, so a cancel outside a tutorial run is
            // consumed without effect.
            tutorial.tutorialCancelled = false;
            if (currentState.Name == "playingTutorial")
            {
                SwitchToNormalGame();
                DataManager.Instance.ResumeGame();
            }
        }
    }

    public void SwitchToNormalGame()
    {
        currentState = new GameState("playingGame");
    }

    public void PauseGame()
    {
        DataManager.Instance.isGamePaused = true;
    }

    public void EndGame()
    {
        StatsManager stats = StatsManager.Instance;
        int score = DataManager.Instance.thisRunScore;
        int distance = DataManager.Instance.thisRunDistance;

        stats.UpdateHighScore(score);
        // CoinsCollected feeds two stats: it is added to the gold total and offered as a candidate
        // for the most-coins record.
        stats.UpdateTotalGold(CoinsCollected);
        stats.UpdateMostCoinsPicked(CoinsCollected);
        stats.UpdateLongestRun(distance);
        stats.UpdateTotalDistanceCovered(distance);
        stats.UpdateTotalGamesPlayed(1);
        stats.IncreaseTotalScore(score);
        stats.SaveStatsToPlayerPrefs();

        ShowMainMenu();
    }

    internal void ShowMainMenu()
    {
        currentState = new GameState("inMenu");
        tutorialAlreadyRunning = false;
        Player.enablePlayerInput = false;
        DataManager.Instance.isGamePaused = false;
        SoundsManager.Instance.Init();
        MenuManager.Instance.currentMenuState = MenuStates.MainMenu;
    }

    public void SendMessageToPlayer(string message, object arg)
    {
        Player.SendMessage(message, arg);
    }
}
