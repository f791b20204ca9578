/*
 * Keeps lifetime player statistics in memory and mirrors each one to PlayerPrefs under its own
 * key. Gameplay code adds to the fields through the Update and Increase methods,
 * GetStatsFromPlayerPrefs loads every value and SaveStatsToPlayerPrefs writes them back, so a load
 * should come before updates and a save after them. Saving the high score also submits it to
 * Google Play leaderboards and unlocks at most one achievement per call, tracked by a local
 * PlayerPrefs flag for each achievement.
 */
using UnityEngine;

public class StatsManager : MonoBehaviour
{

    /// <summary>
    /// Starts at 10 and changes only through IncreaseMutiplyer and DecreaseMutiplyer; it is not
    /// stored in PlayerPrefs.
    /// </summary>
    int multiplier = 10;
    private static StatsManager instance;

    private int totalGamesPlayed;


    private int totalDistanceCovered; //in Meters
    private int totalGoldCoins;

    private int highestScore;
    private int longestRun; //longest run distance covered in Meters
    private int mostCoinsPicked;

    /// <summary>
    /// Kept as long and stored as a string, since PlayerPrefs has no 64-bit integer setter.
    /// </summary>
    private long totalScores; // total score by all users attempt 
    /// <summary>
    /// Besides holding the running score, this is set to the best score on load and whenever a new
    /// best is recorded.
    /// </summary>
    public int Score;//current game score
    public StatsManager()
    {
    }

    public static StatsManager Instance
    {
        get
        {
            // Finds an object named StatsManager before creating one, so a scene-placed instance
            // is reused.
            if (instance == null && GameObject.Find("StatsManager") != null)
            {
                instance = GameObject.Find("StatsManager").GetComponent<StatsManager>();
            }

            if (instance == null)
            {
                // A newly created object starts with empty stats until GetStatsFromPlayerPrefs is
                // called.
                GameObject newInst = new GameObject("StatsManager");
                instance = newInst.AddComponent(typeof(StatsManager)) as StatsManager;
            }

            return instance;
        }
    }

    public int Multiplier
    {
        get
        {
            return multiplier;
        }
    }
    public int TotalDistanceCovered
    {
        get
        {
            return totalDistanceCovered;
        }
    }
    public int TotalGoldCoins
    {
        get
        {
            return totalGoldCoins;
        }
    }
    public int TotalGamesPlayed
    {
        get
        {
            return totalGamesPlayed;
        }
    }
    public int LongestRun
    {
        get
        {
            return longestRun;
        }
    }
    public int HighestScore
    {
        get
        {
            return highestScore;
        }
    }
    public int MostCoinsPicked
    {
        get
        {
            return mostCoinsPicked;
        }
    }
    public long TotalScores
    {
        get
        {
            return totalScores;
        }
    }
    private int getAchievementValue(string ach_name)
    {
        // Unset keys read as 0, meaning the achievement has not been sent from this device yet.
        return PlayerPrefs.GetInt(ach_name, 0);
    }
    private void setAchievementValue(string ach_name)
    {
        // Writes 1 and saves at once, so the flag survives even if the app closes before the next
        // save.
        PlayerPrefs.SetInt(ach_name, 1);
        PlayerPrefs.Save();
    }

    // Use this for initialization
    void Start()
    {
        // The handler is removed in OnDestroy so the static event does not keep calling a
        // destroyed component.
        GooglePlayCenterWrapper.onSignInSucceededEvent += signinSuccess;
    }

    void OnDestroy()
    {
        GooglePlayCenterWrapper.onSignInSucceededEvent -= signinSuccess;
    }

    internal void GetStatsFromPlayerPrefs()
    {
        // Every field is overwritten, with 0 for keys never saved.
        GetGoldFromPlayerPrefs();
        GetTotalDistanceCoveredFromPlayerPrefs();
        GetTotalGamesPlayed();
        GetMostCoinsPickedFromPlayerPrefs();
        GetHighScoreFromPlayerPrefs();
        GetLongestRunFromPlayerPrefs();
        GetMostTotalScoresdFromPlayerPrefs();
    }

    internal void SaveStatsToPlayerPrefs()
    {
        // Each of these calls flushes PlayerPrefs on its own, so one full save writes seven times.
        SaveGoldToPlayerPrefs();
        SaveTotalDistanceCoveredToPlayerPrefs();
        SaveTotalGamesPlayed();
        SaveMostCoinsPickedToPlayerPrefs();
        SaveHighScoreToPlayerPrefs();
        SaveLongestRunToPlayerPrefs();
        SaveTotalScoresToPlayerPrefs();
    }
    public void DecreaseGoldCoins(int val)
    {
        // Unlike UpdateTotalGold, spending is persisted immediately; nothing keeps the total from
        // dropping below zero.
        totalGoldCoins -= val;

        SaveGoldToPlayerPrefs();
    }
    public void UpdateTotalGold(int coinsCollected)
    {
        // Added in memory only; the new total persists when SaveGoldToPlayerPrefs or
        // SaveStatsToPlayerPrefs runs.
        totalGoldCoins += coinsCollected;
    }

    internal void UpdateMostCoinsPicked(int coinsCollected)
    {
        // Keeps the maximum; a tie leaves the value unchanged.
        if (mostCoinsPicked < coinsCollected)
        {
            mostCoinsPicked = coinsCollected;
        }
    }

    internal void GetGoldFromPlayerPrefs()
    {
        // The default argument returns 0 when the key was never written.
        totalGoldCoins = PlayerPrefs.GetInt("totalCoins", 0);
    }

    internal void SaveGoldToPlayerPrefs()
    {
        PlayerPrefs.SetInt("totalCoins", totalGoldCoins);
        PlayerPrefs.Save();
    }

    internal void GetMostCoinsPickedFromPlayerPrefs()
    {
        if (PlayerPrefs.HasKey("mostCoins"))
        {
            mostCoinsPicked = PlayerPrefs.GetInt("mostCoins");
        }
        else
        {
            mostCoinsPicked = 0;
        }
    }

    internal void SaveMostCoinsPickedToPlayerPrefs()
    {
        PlayerPrefs.SetInt("mostCoins", mostCoinsPicked);
        PlayerPrefs.Save();
    }
    public void IncreaseTotalScore(int scoreToAdd)
    {
        totalScores += scoreToAdd;
    }

    internal void GetMostTotalScoresdFromPlayerPrefs()
    {
        if (PlayerPrefs.HasKey("totalScores"))
        {
            // long.Parse throws if the stored string is not a valid integer.
            totalScores = long.Parse(PlayerPrefs.GetString("totalScores"));
        }
        else
        {
            totalScores = 0;
        }
    }

    internal void SaveTotalScoresToPlayerPrefs()
    {
        // ToString writes the decimal digits that GetMostTotalScoresdFromPlayerPrefs later parses
        // back.
        PlayerPrefs.SetString("totalScores", totalScores.ToString());
        PlayerPrefs.Save();
    }

    internal void UpdateHighScore(int score)
    {
        // Example: best 0 and score 500 make 500 the best without raising HighScoreWasAchived,
        // since a first score is not treated as beating a record; best 500 and score 800 set it
        // true; a score equal to or below the best sets it false.
        if (score > highestScore)
        {
            if (highestScore != 0)
            {
                GameManager.Instance.HighScoreWasAchived = true;
            }

            // Score is set too, so the achievement checks in SaveHighScoreToPlayerPrefs see the
            // new best.
            Score = score;
            highestScore = Score;
        }
        else
        {
            GameManager.Instance.HighScoreWasAchived = false;
        }
    }

    internal void GetHighScoreFromPlayerPrefs()
    {
        if (PlayerPrefs.HasKey("highScore"))
        {
            highestScore = PlayerPrefs.GetInt("highScore");
        }
        else
        {
            highestScore = 0;
        }
        // Score mirrors the loaded best so getValue returns it before any run finishes.
        Score = highestScore;
    }

    public int getValue()
    {
        return Score;
    }

    internal void SaveHighScoreToPlayerPrefs()
    {
        PlayerPrefs.SetInt("highScore", highestScore);
        PlayerPrefs.Save();
      
            // This first submission happens whether or not the player is signed in.
            GooglePlayCenterWrapper.SubmitScore(GooglePlayCenterWrapper.leaderboard_kill_board, PlayerPrefs.GetInt("highScore"));
         
            
            
           // Only when signed in: submit again and unlock the first achievement in the chain whose
           // threshold is met and whose local flag is still 0.
           if (GooglePlayCenterWrapper.isSignedIn())
         {
            // The default of 1 does not apply here, because the key was just written above, so the
            // saved best is read.
            GooglePlayCenterWrapper.SubmitScore("YOUR_LEADERBOARD_ID", PlayerPrefs.GetInt("highScore",1));

        
            // The else-if chain unlocks at most one achievement per save; the first needs no score
            // and each later one needs Score above its threshold. Example: with Score 7000 and no
            // flags set, three saves unlock _01, then _02 (over 3000), then _03 (over 6000).
            if(getAchievementValue("YOUR_ACHIEVEMENT_ID_01")==0)
            {
                GooglePlayCenterWrapper.unlockAchievement("YOUR_ACHIEVEMENT_ID_01");
                Debug.Log("achievment1**********");
                setAchievementValue("YOUR_ACHIEVEMENT_ID_01");
            }
            else if (Score > 3000 && getAchievementValue("YOUR_ACHIEVEMENT_ID_02") == 0)
            {
                Debug.Log("achievment1**********");
                GooglePlayCenterWrapper.unlockAchievement("YOUR_ACHIEVEMENT_ID_02");
                setAchievementValue("YOUR_ACHIEVEMENT_ID_02");
            }

            else if (Score > 6000 && getAchievementValue("YOUR_ACHIEVEMENT_ID_03") == 0)
            {
                Debug.Log("achievment2**********");
                GooglePlayCenterWrapper.unlockAchievement("YOUR_ACHIEVEMENT_ID_03");
                setAchievementValue("YOUR_ACHIEVEMENT_ID_03");
            }

            else if (Score > 10000 && getAchievementValue("YOUR_ACHIEVEMENT_ID_04") == 0)
            {
                GooglePlayCenterWrapper.unlockAchievement("YOUR_ACHIEVEMENT_ID_04");
                Debug.Log("achievment1**********");
                setAchievementValue("YOUR_ACHIEVEMENT_ID_04");
            }
            else if (Score > 15000 && getAchievementValue("YOUR_ACHIEVEMENT_ID_05") == 0)
            {
                GooglePlayCenterWrapper.unlockAchievement("YOUR_ACHIEVEMENT_ID_05");
                Debug.Log("achievment1**********");
                setAchievementValue("YOUR_ACHIEVEMENT_ID_05");
            }
            else if (Score > 25000 && getAchievementValue("YOUR_ACHIEVEMENT_ID_06") == 0)
            {
                GooglePlayCenterWrapper.unlockAchievement("YOUR_ACHIEVEMENT_ID_06");
                setAchievementValue("YOUR_ACHIEVEMENT_ID_06");
            }
            else if (Score > 40000 && getAchievementValue("YOUR_ACHIEVEMENT_ID_07") == 0)
            {
                GooglePlayCenterWrapper.unlockAchievement("YOUR_ACHIEVEMENT_ID_07");
                  setAchievementValue("YOUR_ACHIEVEMENT_ID_07");
            }
            else if (Score > 60000 && getAchievementValue("YOUR_ACHIEVEMENT_ID_08") == 0)
            {
                GooglePlayCenterWrapper.unlockAchievement("YOUR_ACHIEVEMENT_ID_08");
               setAchievementValue("YOUR_ACHIEVEMENT_ID_08");
            }
            else if (Score > 80000 && getAchievementValue("YOUR_ACHIEVEMENT_ID_09") == 0)
            {
                GooglePlayCenterWrapper.unlockAchievement("YOUR_ACHIEVEMENT_ID_09");
                 setAchievementValue("YOUR_ACHIEVEMENT_ID_09");
            }
            else if (Score > 100000 && getAchievementValue("YOUR_ACHIEVEMENT_ID_10") == 0)
            {
                GooglePlayCenterWrapper.unlockAchievement("YOUR_ACHIEVEMENT_ID_10");
                 setAchievementValue("YOUR_ACHIEVEMENT_ID_10");
            }
            else if (Score > 120000 && getAchievementValue("YOUR_ACHIEVEMENT_ID_11") == 0)
            {
                GooglePlayCenterWrapper.unlockAchievement("YOUR_ACHIEVEMENT_ID_11");
                setAchievementValue("YOUR_ACHIEVEMENT_ID_11");
            }
            else if (Score > 130000 && getAchievementValue("YOUR_ACHIEVEMENT_ID_12") == 0)
            {
                GooglePlayCenterWrapper.unlockAchievement("YOUR_ACHIEVEMENT_ID_12");
               setAchievementValue("YOUR_ACHIEVEMENT_ID_12");
            }
            else if (Score > 150000 && getAchievementValue("YOUR_ACHIEVEMENT_ID_13") == 0)
            {
                GooglePlayCenterWrapper.unlockAchievement("YOUR_ACHIEVEMENT_ID_13");
                 setAchievementValue("YOUR_ACHIEVEMENT_ID_13");
            }
            else if (Score > 160000 && getAchievementValue("YOUR_ACHIEVEMENT_ID_14") == 0)
            {
                GooglePlayCenterWrapper.unlockAchievement("YOUR_ACHIEVEMENT_ID_14");
               setAchievementValue("YOUR_ACHIEVEMENT_ID_14");
            }
            else if (Score > 180000 && getAchievementValue("YOUR_ACHIEVEMENT_ID_15") == 0)
            {
                GooglePlayCenterWrapper.unlockAchievement("YOUR_ACHIEVEMENT_ID_15");
               setAchievementValue("YOUR_ACHIEVEMENT_ID_15");
            }
            else if (Score > 200000 && getAchievementValue("YOUR_ACHIEVEMENT_ID_16") == 0)
            {
                GooglePlayCenterWrapper.unlockAchievement("YOUR_ACHIEVEMENT_ID_16");
                setAchievementValue("YOUR_ACHIEVEMENT_ID_16");
            }
            else if (Score > 210000 && getAchievementValue("YOUR_ACHIEVEMENT_ID_17") == 0)
            {
                GooglePlayCenterWrapper.unlockAchievement("YOUR_ACHIEVEMENT_ID_17");
                setAchievementValue("YOUR_ACHIEVEMENT_ID_17");
            }
            else if (Score > 220000 && getAchievementValue("YOUR_ACHIEVEMENT_ID_18") == 0)
            {
                GooglePlayCenterWrapper.unlockAchievement("YOUR_ACHIEVEMENT_ID_18");
               setAchievementValue("YOUR_ACHIEVEMENT_ID_18");
            }
            else if (Score > 230000 && getAchievementValue("YOUR_ACHIEVEMENT_ID_19") == 0)
            {
                GooglePlayCenterWrapper.unlockAchievement("YOUR_ACHIEVEMENT_ID_19");
                 setAchievementValue("YOUR_ACHIEVEMENT_ID_19");
            }
            else if (Score > 250000 && getAchievementValue("YOUR_ACHIEVEMENT_ID_20") == 0)
            {
                
                GooglePlayCenterWrapper.unlockAchievement("YOUR_ACHIEVEMENT_ID_20");
                setAchievementValue("YOUR_ACHIEVEMENT_ID_20");
            }

            
        }
    }
    public void signinSuccess()
    {
        

    }
    internal void UpdateTotalDistanceCovered(int distanceCovered)
    {
        // Added in memory; persisted by SaveTotalDistanceCoveredToPlayerPrefs.
        totalDistanceCovered += distanceCovered;
    }

    internal void UpdateLongestRun(int distanceCovered)
    {
        // Strictly greater, so an equal run does not replace the record.
        if (distanceCovered > longestRun)
        {
            longestRun = distanceCovered;
        }
    }

    internal void GetLongestRunFromPlayerPrefs()
    {
        if (PlayerPrefs.HasKey("longestRun"))
        {
            longestRun = PlayerPrefs.GetInt("longestRun");
        }
        else
        {
            longestRun = 0;
        }
    }

    internal void SaveLongestRunToPlayerPrefs()
    {
        PlayerPrefs.SetInt("longestRun", longestRun);
        PlayerPrefs.Save();
    }

    internal void GetTotalDistanceCoveredFromPlayerPrefs()
    {
        if (PlayerPrefs.HasKey("totalDistance"))
        {
            totalDistanceCovered = PlayerPrefs.GetInt("totalDistance");
        }
        else
        {
            totalDistanceCovered = 0;
        }
    }

    internal void SaveTotalDistanceCoveredToPlayerPrefs()
    {
        PlayerPrefs.SetInt("totalDistance", totalDistanceCovered);
        PlayerPrefs.Save();
    }

    internal void UpdateTotalGamesPlayed(int gamesPlayed)
    {
        // Adds the given count rather than one, so callers pass how many games ended.
        totalGamesPlayed += gamesPlayed;
    }

    internal void GetTotalGamesPlayed()
    {
        if (PlayerPrefs.HasKey("gamesPlayed"))
        {
            totalGamesPlayed = PlayerPrefs.GetInt("gamesPlayed");
        }
        else
        {
            totalGamesPlayed = 0;
        }
    }

    internal void SaveTotalGamesPlayed()
    {
        PlayerPrefs.SetInt("gamesPlayed", totalGamesPlayed);
        PlayerPrefs.Save();
    }
    public void IncreaseMutiplyer(int Val)
    {
        multiplier += Val;
    }
    /// <summary>
    /// No bounds are applied, so repeated decreases can take the multiplier to zero or below.
    /// </summary>
    public void DecreaseMutiplyer(int Val)
    {
        multiplier -= Val;
    }
}
