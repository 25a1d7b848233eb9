// Stand-in for the ad services (AdsHandler): there is no ad network here. It records what was asked
// and shows nothing; a rewarded video reports "not watched" unless a test's own call says otherwise.
using System;
using System.Collections.Generic;

public class AdsHandler
{
    static AdsHandler instance;
    public static AdsHandler Instance => instance ??= new AdsHandler();

    /// <summary>What the game asked for, in order.</summary>
    public readonly List<string> Asked = new List<string>();
    /// <summary>Only a test sets this.</summary>
    public bool VideoWatched;

    public void ShowUnityAd() => Asked.Add("UnityAd");
    public void ShowChartbost() => Asked.Add("Chartboost");
    public void ShowIntestitial() => Asked.Add("Interstitial");
    public void ShowBanner(bool top) => Asked.Add("Banner");
    public void RemoveBanner() => Asked.Add("RemoveBanner");

    public static void PlayUnityVideoAd(Action<bool> callback)
    {
        Instance.Asked.Add("RewardedVideo");
        callback(Instance.VideoWatched);
    }

    /// <summary>A fresh ad service: nothing asked, no video watched.</summary>
    internal static void Reset() => instance = null;
}
