using System;
using UnityEngine;
using UnityEngine.Advertisements;

/// <summary>
/// Shows Unity Ads: rewarded videos on request, and skippable videos no more often than
/// _videoAdInterval seconds apart, never once ads are removed.
/// </summary>
public class AdManager : MonoBehaviour
{
    private const string RewardedVideoPlacement = "rewardedVideo";
    private const string VideoPlacement = "video";

    [SerializeField] private float _videoAdInterval = 120f;

    // Static so the interval holds across scene loads.
    private static float _lastVideoAdTime;

    /// <summary>
    /// True when an ad was shown; the callback gets its result. False, without a callback, when no
    /// ad is ready.
    /// </summary>
    public bool ShowRewardedVideoAd(Action<ShowResult> callback)
    {
        if (!Advertisement.IsReady(RewardedVideoPlacement))
        {
            return false;
        }
        Advertisement.Show(RewardedVideoPlacement, new ShowOptions { resultCallback = callback });
        return true;
    }

    public bool IsItTimeToShowVideoAd()
    {
        if (PlayerSave.GetInstance().IsAdsOff)
        {
            return false;
        }
        return Time.time - _lastVideoAdTime >= _videoAdInterval;
    }

    public void ShowVideoAd()
    {
        if (!Advertisement.IsReady(VideoPlacement))
        {
            return;
        }
        Advertisement.Show(VideoPlacement);
        _lastVideoAdTime = Time.time;
    }
}
