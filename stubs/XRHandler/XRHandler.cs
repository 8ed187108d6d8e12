// Stand-in for the ad mediation SDK: videos and interstitials are always available, play at once and
// call back; a rewarded video reports that it was watched.
using System;

public static class XRHandler
{
    public static int rewardVideoCounter;
    public static int interstitialCounter;
    public static int rateCounter;

    public static bool IsRewardedVideoAvailable() => true;
    public static void ShowRewardedVideo(Action<bool> _OnDone)
    {
        UnityEngine.Engine.Log("[ads] rewarded video watched");
        _OnDone?.Invoke(true);
    }

    public static bool IsInterstitalAvailable() => true;
    public static void ShowInterstitial(Action _OnDone = null)
    {
        UnityEngine.Engine.Log("[ads] interstitial shown");
        _OnDone?.Invoke();
    }

    public static void TryToShowAppRater() { UnityEngine.Engine.Log("[ads] app rater"); }

    public static void Reset() { rewardVideoCounter = interstitialCounter = rateCounter = 0; }
}
