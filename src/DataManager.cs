/*
 * Keeps the player's saved progress and settings in PlayerPrefs, and the current run's values in
 * plain fields. Awake loads coin stats through StatsManager, then reads purchase counts under
 * "utility" plus index and "powerUp" plus index, along with volumes, switches and the death count.
 * Each setter and purchase writes its key back and calls PlayerPrefs.Save straight away. Purchases
 * go through Spend, which checks the StatsManager coin total before deducting and otherwise shows
 * a popup. The enums index the utilities and powerUps arrays by their numeric value, so enum order
 * must match array order.
 */
using System.Collections.Generic;
using UnityEngine;

public enum UtilitiesTypes
{
    SmokeAndMirrors, // wings
    NinjaDash,       // boost
    NinjaSprint      // mega boost
}

public enum PowerUpTypes
{
    MegaCoin,
    CoinMagnet,
    Invisibility,
    TurboRun,
    CoinsValue,
    Ressurection
}

public enum PlayerCharacters
{
    FirstCharacter,
    SecondCharacter,
    ThirdCharacter
}

[System.Serializable]
public class UtilityData
{
    public int purchasedCount;
    public int purchaseAmount;
}

[System.Serializable]
public class PowerUpData
{
    public int purchaseCount;
    public int purchaseAmount;
}

public class PackagePriceData
{
    public string price;
}

/// <summary>
/// The player's data, kept in PlayerPrefs: coins (through StatsManager), utilities, power-ups,
/// characters, settings and the current run's values.
/// </summary>
public class DataManager : MonoBehaviour
{
    static DataManager instance;

    public static DataManager Instance
    {
        get
        {
            if (instance == null && GameObject.Find("DataManager") != null)
            {
                instance = GameObject.Find("DataManager").GetComponent<DataManager>();
            }
            return instance;
        }
    }

    /// <summary>
    /// Indexed by (int)UtilitiesTypes: SmokeAndMirrors costs 500, NinjaDash 1000 and NinjaSprint
    /// 2500. Awake overwrites purchasedCount from PlayerPrefs, so only the prices come from here or
    /// the inspector.
    /// </summary>
    public UtilityData[] utilities = new UtilityData[]
    {
        new UtilityData { purchaseAmount = 500 },
        new UtilityData { purchaseAmount = 1000 },
        new UtilityData { purchaseAmount = 2500 }
    };
    /// <summary>
    /// Six entries, one per PowerUpTypes value in declaration order, all priced 1000 here; their
    /// counts are loaded in Awake.
    /// </summary>
    public PowerUpData[] powerUps = new PowerUpData[]
    {
        new PowerUpData { purchaseAmount = 1000 },
        new PowerUpData { purchaseAmount = 1000 },
        new PowerUpData { purchaseAmount = 1000 },
        new PowerUpData { purchaseAmount = 1000 },
        new PowerUpData { purchaseAmount = 1000 },
        new PowerUpData { purchaseAmount = 1000 }
    };
    /// <summary>
    /// Cap on each power-up's saved count. Once purchaseCount reaches it, PurchasePowerUp buys
    /// nothing, shows no popup and spends nothing.
    /// </summary>
    public int maxPowerUp = 5;
    /// <summary>
    /// Seconds of TurboRun that BoostUsed grants; megaBoostTime is what MegaBoostUsed grants. Both
    /// are passed to PowerUpsManager.PickedPowerUp.
    /// </summary>
    public float boostTime = 5f;
    public float megaBoostTime = 10f;

    public PlayerCharacters currentCharacter;
    // The coin packages' store prices; null until a store answers.
    public PackagePriceData[] packagesPricesData;

    /// <summary>
    /// Cached copies of saved settings, filled in Awake and kept in step with PlayerPrefs by the
    /// property setters below.
    /// </summary>
    float musicValue;
    float soundValue;
    bool tutorialOn;
    bool friendMarkerOn;
    int deathCounter;

    // The current run.
    public int continueCount;
    public int thisRunScore;
    public int thisRunMultiplier = 1;
    public bool isGamePaused;
    public bool isGameWasResumed;
    public bool canShowPauseMenu = true;

    /// <summary>
    /// The loops assume utilities and powerUps already hold non-null entries. Missing keys fall
    /// back to counts of 0, full volume, tutorial and friend marker on, and zero deaths.
    /// </summary>
    void Awake()
    {
        StatsManager.Instance.GetStatsFromPlayerPrefs();

        for (int i = 0; i < utilities.Length; i++)
            utilities[i].purchasedCount = PlayerPrefs.GetInt("utility" + i, 0);
        for (int i = 0; i < powerUps.Length; i++)
            powerUps[i].purchaseCount = PlayerPrefs.GetInt("powerUp" + i, 0);

        musicValue = PlayerPrefs.GetFloat("musicValue", 1f);
        soundValue = PlayerPrefs.GetFloat("soundValue", 1f);
        // Booleans are stored as ints with 1 for true, so any other stored value reads as false.
        tutorialOn = PlayerPrefs.GetInt("tutorialOn", 1) == 1;
        friendMarkerOn = PlayerPrefs.GetInt("friendMarkerOn", 1) == 1;
        deathCounter = PlayerPrefs.GetInt("deathCounter", 0);
    }

    #region Coins
    public int GetTotalCoins()
    {
        return StatsManager.Instance.TotalGoldCoins;
    }

    public void DecreaseCoins(int coins)
    {
        StatsManager.Instance.DecreaseGoldCoins(coins);
    }

    // Spends the price when the coins cover it, else the popup says they are short.
    bool Spend(int price)
    {
        // An equal total passes: with 500 coins, a 500-coin price is spent and leaves 0.
        if (GetTotalCoins() < price)
        {
            MenuManager.Instance.popupRef.ShowPopup("Not enough coins", "You don't have enough coins.", null, null, PopUpType.Ok, PopUpSize.Shrink, " ", " ", "Ok");
            return false;
        }
        DecreaseCoins(price);
        return true;
    }
    #endregion

    #region Utilities and power-ups
    public UtilityData GetUtilityData(UtilitiesTypes type)
    {
        return utilities[(int)type];
    }

    public void PurchaseUtility(UtilitiesTypes type)
    {
        // The count rises only when Spend succeeded; a failed Spend leaves PlayerPrefs untouched.
        if (Spend(GetUtilityData(type).purchaseAmount))
            ChangeUtility(type, 1);
    }

    void ChangeUtility(UtilitiesTypes type, int change)
    {
        // Adds change, +1 for a purchase and -1 for a use, then saves under "utility" plus the
        // enum's number, for example "utility2" for NinjaSprint.
        utilities[(int)type].purchasedCount += change;
        PlayerPrefs.SetInt("utility" + (int)type, utilities[(int)type].purchasedCount);
        PlayerPrefs.Save();
    }

    public bool CheckWings()
    {
        return GetUtilityData(UtilitiesTypes.SmokeAndMirrors).purchasedCount > 0;
    }

    public void WingsUsed()
    {
        ChangeUtility(UtilitiesTypes.SmokeAndMirrors, -1);
    }

    public void BoostUsed()
    {
        ChangeUtility(UtilitiesTypes.NinjaDash, -1);
        // MegaBoostUsed grants the same TurboRun power-up; only the duration differs, 5 against 10
        // seconds with the field defaults.
        PowerUpsManager.Instance.PickedPowerUp(PowerUpTypes.TurboRun, boostTime);
    }

    public void MegaBoostUsed()
    {
        ChangeUtility(UtilitiesTypes.NinjaSprint, -1);
        PowerUpsManager.Instance.PickedPowerUp(PowerUpTypes.TurboRun, megaBoostTime);
    }

    public PowerUpData GetPowerUpData(PowerUpTypes type)
    {
        return powerUps[(int)type];
    }

    public void PurchasePowerUp(PowerUpTypes type)
    {
        PowerUpData powerUp = GetPowerUpData(type);
        // The cap is checked first, so with purchaseCount 5 and maxPowerUp 5, Spend is never
        // called.
        if (powerUp.purchaseCount < maxPowerUp && Spend(powerUp.purchaseAmount))
        {
            powerUp.purchaseCount++;
            PlayerPrefs.SetInt("powerUp" + (int)type, powerUp.purchaseCount);
            PlayerPrefs.Save();
        }
    }

    // The first character is always owned.
    public bool GetCharactersStatus(PlayerCharacters character)
    {
        // Any other character counts as owned when the key "character" plus its index holds 1;
        // nothing here writes that key.
        return character == PlayerCharacters.FirstCharacter || PlayerPrefs.GetInt("character" + (int)character, 0) == 1;
    }
    #endregion

    #region Settings
    /// <summary>
    /// The setter pushes the volume to SoundsManager before saving, so the change is heard at once.
    /// </summary>
    public float MusicValue
    {
        get { return musicValue; }
        set
        {
            musicValue = value;
            SoundsManager.Instance.musicVolume = value;
            PlayerPrefs.SetFloat("musicValue", value);
            PlayerPrefs.Save();
        }
    }

    public float SoundValue
    {
        get { return soundValue; }
        set
        {
            soundValue = value;
            SoundsManager.Instance.soundEffectsVolume = value;
            PlayerPrefs.SetFloat("soundValue", value);
            PlayerPrefs.Save();
        }
    }

    public bool isTutorialOn
    {
        get { return tutorialOn; }
        set
        {
            tutorialOn = value;
            PlayerPrefs.SetInt("tutorialOn", value ? 1 : 0);
            PlayerPrefs.Save();
        }
    }

    public bool isFriendMarkerOn
    {
        get { return friendMarkerOn; }
        set
        {
            friendMarkerOn = value;
            PlayerPrefs.SetInt("friendMarkerOn", value ? 1 : 0);
            PlayerPrefs.Save();
        }
    }

    public void FirstTimeTutorialCompleted()
    {
        isTutorialOn = false;
    }

    // Options switched the tutorial off while one is running: it is cancelled.
    public void CheckIfPlayerCancledTutorial()
    {
        // Acts only when both hold: the setting is now off and GameManager still flags a tutorial
        // run.
        if (!isTutorialOn && GameManager.Instance.tutorialAlreadyRunning)
        {
            TutorialManager.Instance.TutorialCancelled();
            GameManager.Instance.SwitchToNormalGame();
        }
    }
    #endregion

    #region Sounds
    public void Play_ButtonClickSound()
    {
        SoundsManager.Instance.PlayMenuSoundEffects(SoundsManager.LevelSoundsEnum.ButtonClickSound);
    }

    public void Play_MenuOpenSound()
    {
        SoundsManager.Instance.PlayMenuSoundEffects(SoundsManager.LevelSoundsEnum.MenuOpeningSound);
    }

    public void Play_ActiveWingsSound()
    {
        SoundsManager.Instance.PlayMenuSoundEffects(SoundsManager.LevelSoundsEnum.ActiveWingsSound);
    }

    public void Pause_BGSound()
    {
        SoundsManager.Instance.PauseCurrentBGSound();
    }

    public void Resume_BGSound()
    {
        SoundsManager.Instance.ResumeCurrentBGSound();
    }
    #endregion

    #region The run
    // All deaths, saved.
    public int DeathCounter
    {
        get { return deathCounter; }
        set
        {
            deathCounter = value;
            PlayerPrefs.SetInt("deathCounter", value);
            PlayerPrefs.Save();
        }
    }

    /// <summary>
    /// Read live from GameManager, so it reflects the coins collected so far in this run.
    /// </summary>
    public int thisRunCoins
    {
        get { return GameManager.Instance.CoinsCollected; }
    }

    public int thisRunDistance
    {
        // Truncated toward zero, so 123.9 travelled reads as 123.
        get { return (int)GameManager.Instance.Player.distanceTravelled; }
    }

    public void ResumeGame()
    {
        isGamePaused = false;
    }

    // Leaves the run unrecorded.
    public void OpenMainMenu()
    {
        GameManager.Instance.ShowMainMenu();
    }
    #endregion

    #region Objectives
    public AchievementMgr[] GetObjectivesArray()
    {
        return AchievementManager.Instance.achievements;
    }

    public AchievementMgr[] GetRecentAchievments()
    {
        // ToArray returns a new array, so callers can't change earnedThisRun through the result.
        return AchievementManager.Instance.earnedThisRun.ToArray();
    }

    public AchievementMgr GetNextAchievement()
    {
        // Returns the first objective in array order that is not yet earned, or null when all are
        // earned or the array is empty.
        return System.Array.Find(GetObjectivesArray(), delegate(AchievementMgr item) { return !item.Earned; });
    }

    public int GetMultiplier()
    {
        return StatsManager.Instance.Multiplier;
    }
    #endregion
}
