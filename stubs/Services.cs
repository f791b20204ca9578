// Stand-ins for the sign-in / leaderboard plug-in (GooglePlayCenterWrapper), the billing plug-ins
// (GSSInAppPurchases, PELDERIXInAppPurchases), the ad network's ids and the analytics plug-in
// (PluginsManager). Nothing leaves the machine; each keeps what it was asked.
using System;
using System.Collections.Generic;
using UnityEngine;

public static class GooglePlayCenterWrapper
{
    public const string leaderboard_kill_board = "leaderboard_kill_board";
    public static event Action onSignInSucceededEvent;
    static bool signedIn;
    public static readonly Dictionary<string, int> submittedScores = new Dictionary<string, int>();
    public static readonly List<string> unlockedAchievements = new List<string>();
    public static int achievementsShown;

    // Signs in at once and raises the sign-in event.
    public static void beginSignIn()
    {
        signedIn = true;
        if (onSignInSucceededEvent != null) onSignInSucceededEvent();
    }

    public static bool isSignedIn() { return signedIn; }
    public static void SubmitScore(string board, int score) { submittedScores[board] = score; }
    public static void unlockAchievement(string id) { unlockedAchievements.Add(id); }

    public static void showAcievements()
    {
        if (signedIn) achievementsShown++;
    }

    internal static void Reset()
    {
        onSignInSucceededEvent = null;
        signedIn = false;
        submittedScores.Clear();
        unlockedAchievements.Clear();
        achievementsShown = 0;
    }
}

public interface IGSSInAppPurchases
{
    void PurchaseSuccessful(string id);
    void PurchaseCanceled(string id);
    void PurchaseFailed(string id);
}

// No store is reached: every purchase answers unpaid. Only a test's own call sets answerPaid.
public static class GSSInAppPurchases
{
    internal static bool answerPaid;
    public static readonly List<string> asked = new List<string>();

    public static void PurchaseItem(string id, Component listener)
    {
        asked.Add(id);
        listener.SendMessage(answerPaid ? "PurchaseSuccessful" : "PurchaseCanceled", id, SendMessageOptions.DontRequireReceiver);
    }
}

public static class PELDERIXInAppPurchases
{
    public static void PurchaseItem(string id, IGSSInAppPurchases listener)
    {
        GSSInAppPurchases.asked.Add(id);
        if (GSSInAppPurchases.answerPaid) listener.PurchaseSuccessful(id);
        else listener.PurchaseCanceled(id);
    }
}

public static class AdNetworkID_Android
{
    // A neutral package id for the stand-in.
    public const string PACKAGE_NAME = "com.example.runner";
}

public static class PluginsManager
{
    public static readonly List<string> loggedEvents = new List<string>();

    public static string AppVersion() { return typeof(PluginsManager).Assembly.GetName().Version.ToString(3); }
    public static void Flurry_LogEvent(string eventName) { loggedEvents.Add(eventName); }
}
