// Stand-in for the ad network's SDK: interstitials are counted; a rewarded video is available and completes,
// so the game's reward path runs. Nothing is shown and nothing goes over the network.
using System;
using UnityEngine;
using UnityEngine.StandIn;

public static class AdService
{
    public static int InterstitialsShown;
    public static int RewardedVideosShown;

    static AdService()
    {
        Engine.ResetHooks.Add(() => InterstitialsShown = RewardedVideosShown = 0);
    }

    public static bool IsRewardedVideoReady()
    {
        return true;
    }

    public static void ShowInterstitial()
    {
        InterstitialsShown++;
        Debug.Log("Ads: interstitial shown");
    }

    public static void ShowRewardedVideo(Action<bool> onFinished)
    {
        RewardedVideosShown++;
        Debug.Log("Ads: rewarded video watched to the end");
        onFinished(true);
    }
}
