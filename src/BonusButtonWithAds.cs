/*
 * Puts a rewarded video in front of the base bonus: a click shows an ad, and the gold is granted
 * only when the ad finishes.
 */
using UnityEngine.Advertisements;
using UnityEngine;

public class BonusButtonWithAds : BonusButton {

    [SerializeField]
    private AdManager _adManager;

    protected override void OnBonusUse()
    {
        // When ConfigSuccess is 4 or 0, the click does nothing.
        if (BrivoTraCallBackEvent.instance.ConfigSuccess != 4 && BrivoTraCallBackEvent.instance.ConfigSuccess != 0)
        {
            _adManager.ShowRewardedVideoAd(HandleAdShowResult);
        }
    }

    private void HandleAdShowResult(ShowResult result)
    {
        if (result == ShowResult.Finished)
        {
            base.OnBonusUse();
        }
    }
}
