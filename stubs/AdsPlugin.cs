// Stand-in for the ads plug-in: it shows no ad and reaches no ad network. It keeps, per ad unit
// id, whether an ad is loaded, shown or hidden, logs each call, and completes a rewarded video
// that is shown.
using System;
using System.Collections.Generic;
using GoogleMobileAds.Api;
using UnityEngine;

namespace GoogleMobileAds.Api
{
    public enum AdPosition
    {
        BottomRight
    }
}

/// <summary>Placeholder ad unit ids.</summary>
public static class MediationSettings
{
    public static string rewardedAdUnitId = "rewarded-unit", interOnSelectionAdUnitId = "interstitial-unit", rectangleAdUnitId = "rectangle-unit";
}

public class AdsPlugin
{
    public static readonly AdsPlugin Instance = new AdsPlugin();
    public event Action onCompleteRewardedVideo;
    public readonly Dictionary<string, string> ads = new Dictionary<string, string>();
    const string bannerId = "banner";
    string rewardedId = MediationSettings.rewardedAdUnitId;

    void Set(string id, string state)
    {
        ads[id] = state;
        Debug.Log("AdsPlugin: " + id + " " + state);
    }

    /// <summary>Only a loaded ad, or one hidden after it was shown, can be shown.</summary>
    bool Show(string id)
    {
        if (ads.TryGetValue(id, out string state) && (state == "loaded" || state == "hidden"))
        {
            Set(id, "shown");
            return true;
        }
        Debug.Log("AdsPlugin: " + id + " not loaded, nothing shown");
        return false;
    }

    void Hide(string id)
    {
        if (ads.TryGetValue(id, out string state) && state == "shown") Set(id, "hidden");
        else Debug.Log("AdsPlugin: " + id + " not shown, nothing hidden");
    }

    void Destroy(string id)
    {
        ads.Remove(id);
        Debug.Log("AdsPlugin: " + id + " destroyed");
    }

    public void requestBannerAd() { Set(bannerId, "loaded"); }
    public void showBannerAd() { Show(bannerId); }
    public void hideBannerAd() { Hide(bannerId); }
    public void destroyBannerAd() { Destroy(bannerId); }
    public void requestRectangleAd(AdPosition position) { Set(MediationSettings.rectangleAdUnitId, "loaded"); }
    public void hideRectangleAd() { Hide(MediationSettings.rectangleAdUnitId); }
    public void destroyRectangleAd() { Destroy(MediationSettings.rectangleAdUnitId); }
    public void requestInterstitialAd(string adUnitId) { Set(adUnitId, "loaded"); }
    public void showInterstitialAd(string adUnitId) { Show(adUnitId); }
    public void destroyInterstitialAd(string adUnitId) { Destroy(adUnitId); }

    public void requestRewardedVideo(string adUnitId)
    {
        rewardedId = adUnitId;
        Set(adUnitId, "loaded");
    }

    /// <summary>A shown video counts as watched to the end: the reward is raised once.</summary>
    public void showRewardedVideo()
    {
        if (Show(rewardedId)) onCompleteRewardedVideo?.Invoke();
    }
}
