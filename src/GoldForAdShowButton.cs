using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;

[RequireComponent(typeof(Button))]
public class GoldForAdShowButton : MonoBehaviour
{
    [SerializeField]
    AdManager _adManager;

    [SerializeField]
    PlayerSave _playerSave;

    [SerializeField]
    int _goldCount = 100;

    void Awake()
    {
        GetComponent<Button>().onClick.AddListener(ShowAd);
    }

    void ShowAd()
    {
        
        // The ad is offered only when ConfigSuccess is neither 4 nor 0; otherwise the click does
        // nothing.
        if (BrivoTraCallBackEvent.instance.ConfigSuccess != 4 && BrivoTraCallBackEvent.instance.ConfigSuccess != 0)
        {
            _adManager.ShowRewardedVideoAd(AddGoldForSuccess);
        }
        
    }

    /// <summary>
    /// Gold and the watched count are granted only when the ad finishes, and the gold bar shows the
    /// new total; skipped or failed ads give nothing, and the button hides after one reward.
    /// </summary>
    void AddGoldForSuccess(ShowResult showResult)
    {
        if(showResult == ShowResult.Finished)
        {
            _playerSave.Gold += _goldCount;
            FindObjectOfType<GoldBar>().UpdateGoldLabel();
            _playerSave.RewardedAdsWatchedCount++;
            gameObject.SetActive(false);
        }
    }
}
