// Stand-in for the ad plug-ins (ConsoliAds and its two wrappers): no ads are shown, each call is kept
// so that the host can show it. The rewarded-video slot reports a watched video at once.
using System;
using System.Collections.Generic;

public static class ConsoliGSSUtills
{
    public static readonly List<string> shown = new List<string>();
    public static bool bannerShowing, adsRemoved;

    public static void showAd(int slot) { if (!adsRemoved) shown.Add("ad " + slot); }
    public static void showBanner() { bannerShowing = !adsRemoved; }
    public static void hideBanner() { bannerShowing = false; }
    public static void showExitAd() { if (!adsRemoved) shown.Add("exit ad"); }

    public static void removeAds()
    {
        adsRemoved = true;
        bannerShowing = false;
    }

    internal static void Reset()
    {
        shown.Clear();
        bannerShowing = adsRemoved = false;
    }
}

public static class ConsoliPELDERIXUtills
{
    const int RewardedVideoSlot = 4;

    public static void showAd(int slot)
    {
        ConsoliGSSUtills.showAd(slot);
        if (slot == RewardedVideoSlot) ConsoliAds.RewardedVideoCompleted();
    }
}

public class ConsoliAds
{
    public static event Action onRewardedVideoAdCompletedEvent;
    public static readonly ConsoliAds Instance = new ConsoliAds();
    public string lastScreen;

    public void LogScreen(string screen) { lastScreen = screen; }

    internal static void RewardedVideoCompleted()
    {
        if (onRewardedVideoAdCompletedEvent != null) onRewardedVideoAdCompletedEvent();
    }

    internal static void Reset()
    {
        onRewardedVideoAdCompletedEvent = null;
        Instance.lastScreen = null;
    }
}
