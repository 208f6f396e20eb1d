/*
 * Runs the revive offer after the hero dies. A countdown of _timeToHideCancel seconds lets the
 * player watch a rewarded ad. A rewarded ad revives the hero, while cancelling or timing out moves
 * on to the results screen. ContinueWithAd tries three ad sources in order, and each ends in
 * ContinueGame on a reward or CancelAgainScreen otherwise. _isAdStarted stops the countdown from
 * closing the screen while an ad runs.
 */
using System.Collections;
using Report;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class TryAgainScreen : MonoBehaviour
{
    [SerializeField]
    PlayerSave _playerSave;

    [SerializeField]
    AdManager _adManager;

    [SerializeField]
    CanvasGroup _canvasGroup;

    [SerializeField]
    Image _progressImage;

    [SerializeField]
    Text _progressText;

    [SerializeField]
    Button _cancelButton;

    [SerializeField]
    Button _continueAdButton;

    [SerializeField]
    GameObject _UIToEnable;

    [SerializeField]
    GameObject _content;

    [SerializeField]
    float _timeToHideCancel = 5f;

    /// <summary>
    /// Time.time at which the countdown ends, set by Show.
    /// </summary>
    float _hideTime;
    /// <summary>
    /// Kept so ActionPanelSignFinished can unsubscribe itself.
    /// </summary>
    ActionPanel _actionPanel;

    /// <summary>
    /// Only Show sets this, and nothing here resets it. EndGameScreenManager relies on that to tell
    /// a first defeat from a later one.
    /// </summary>
    public bool IsShown { get; private set; }

    /// <summary>
    /// Set once any ad starts and never cleared here. From then on, only the ad's outcome closes
    /// this screen.
    /// </summary>
    bool _isAdStarted;
    ApplovinAdsManager applovinAdsManager;

    void Awake()
    {
        applovinAdsManager = GameObject.Find("SenSDKEventPrefab").GetComponent<ApplovinAdsManager>();
    }

    /// <summary>
    /// Re-enabling brings back the content that ContinueWithAd hides while an ad plays.
    /// </summary>
    void OnEnable()
    {
        _content.SetActive(true);
    }

    public void Show()
    {
        IsShown = true;
        gameObject.SetActive(true);

        // With 5 s and Show called at time 20, the countdown ends at 25.
        _hideTime = Time.time + _timeToHideCancel;
        StartCoroutine(SmoothShowing());
    }

    /// <summary>
    /// Fades in from alpha 0 to 1 in 21 steps of 0.05, one every 0.025 s, about 0.53 s in all. The
    /// canvas group becomes interactable only after the last step.
    /// </summary>
    IEnumerator SmoothShowing()
    {
        for (int i = 0; i <= 100; i += 5)
        {
            yield return new WaitForSeconds(0.025f);
            _canvasGroup.alpha = (float)i / 100;
        }

        _canvasGroup.interactable = true;
    }

    void Start()
    {
        // Listeners are added once, in Start, which runs the first time the object is enabled.
        _cancelButton.onClick.AddListener(OnCancelAgainScreen);
        _continueAdButton.onClick.AddListener(ContinueWithAd);
    }

    void OnCancelAgainScreen()
    {
        ReportManager.TGA.ReportCloseBtnClick("battle");
        CancelAgainScreen();
    }

    void Update()
    {
        // The fill runs from 1 to 0: with 5 s and 2 s left it is 0.4, and Lerp clamps it at 0 once
        // time is up. The label truncates, so 2.7 s left shows 2.
        _progressImage.fillAmount = Mathf.Lerp(0, 1, (_hideTime - Time.time) / _timeToHideCancel);
        _progressText.text = ((int)(_hideTime - Time.time)).ToString();

        // Timing out acts like cancelling but skips the close-button report.
        if (!_isAdStarted && Time.time > _hideTime)
        {
            CancelAgainScreen();
        }
    }

    void ContinueWithAd()
    {
        // First choice is the SenSDKManager's rewarded ad, used only when online and one is ready.
        // Its outcome is polled by RestartGame(2).
        if((Application.internetReachability != NetworkReachability.NotReachable) && GameObject.Find("SenSDKEventPrefab").GetComponent<SenSDKManager>().IsRewardedAdAvailable()){
            _content.SetActive(false);
            ReportManager.TGA.ReportVideoBtnClick("result", "synative");
            GameObject.Find("SenSDKEventPrefab").GetComponent<SenSDKManager>().ShowSenRewardedAds();
            _isAdStarted = true;
            // Code 2 checks the first provider's reward callback and code 1 checks the second's,
            // once the ad's outcome is in.
            StartCoroutine(RestartGame(2));
        }
        else if ((Application.internetReachability != NetworkReachability.NotReachable) && _adManager.ShowRewardedVideoAd(HandleAdShowResult))
        {
            // Second choice, used when ShowRewardedVideoAd returns true. The outcome then arrives
            // in HandleAdShowResult.
            _content.SetActive(false);
            _isAdStarted = true;
        }
        else if ((Application.internetReachability != NetworkReachability.NotReachable) && BrivoTraCallBackEvent.instance.AdReceived != null)
        {
            // Third choice, used when an ad is marked received on the callback object. It is shown
            // by ApplovinAdsManager and polled by RestartGame(1).
            _content.SetActive(false);
            ReportManager.TGA.ReportVideoBtnClick("result", "applovin");
            GameObject.Find("SenSDKEventPrefab").GetComponent<ApplovinAdsManager>().ShowRewardedAds();
            _isAdStarted = true;
            StartCoroutine(RestartGame(1));
        }
        else
        {
            // No source could play. The click is reported with "null", and the toast tells being
            // offline apart from having no ad. The countdown keeps running, so the screen still
            // closes on time.
            ReportManager.TGA.ReportVideoBtnClick("result", "null");
            if (Application.internetReachability == NetworkReachability.NotReachable)
            {
                CommonTools.ToastShowText(Localization.GetText("badnetwork_tips"));
            }
            else
            {
                CommonTools.ToastShowText(Localization.GetText("resourcefail_tips"));
            }
        }
    }

    IEnumerator RestartGame(int code)
    {
        // Waits until the first provider's ad closes or fails to show (code 2), or the second's
        // reward check answers (code 1), then 0.5 s more, and checks once whether a reward callback
        // is set; if none is set by then, the run ends as if cancelled.
        var callbacks = GameObject.Find("SenSDKEventPrefab").GetComponent<BrivoTraCallBackEvent>();
        // WaitUntil rechecks this every frame and ends only when one of the named callbacks is
        // set. If this object is disabled meanwhile, Unity stops the coroutine.
        yield return new WaitUntil(() => code == 2
            ? callbacks.OnRewardedAdClosed != null || callbacks.OnRewardedAdShowFailed != null
            : callbacks.UserRewardVerified != null || callbacks.UserRewardRejected != null || callbacks.UserOverQuota != null
                || callbacks.ValidationRequestFailed != null || callbacks.UserDeclinedToViewAd != null);
        // The reward is read only after this extra 0.5 s; a reward callback set later is not seen.
        yield return new WaitForSeconds(0.5f);
        if (code == 2) {
            if (GameObject.Find("SenSDKEventPrefab").GetComponent<BrivoTraCallBackEvent>().OnRewardedAdRewarded != null) {
                // On a reward, the hero revives and the watched count rises. If the magic buff was
                // bought, fresh ads are requested for the next revive, with the SenSDKManager's ad
                // requested only when none is ready.
                ContinueGame();
                _playerSave.RewardedAdsWatchedCount += 1;
                if (_playerSave.IsMagicBuffBought) {
                    GameObject.Find("SenSDKEventPrefab").GetComponent<ApplovinAdsManager>().PrepareRewardedAds();
                    ReportManager.TGA.ReportVideoSourceStart("battle", "applovin");
                    if (!GameObject.Find("SenSDKEventPrefab").GetComponent<SenSDKManager>().IsRewardedAdAvailable()) {
                        GameObject.Find("SenSDKEventPrefab").GetComponent<SenSDKManager>().PrepareSenRewardedAds();
                        ReportManager.TGA.ReportVideoSourceStart("home", "synative");
                    }
                }
            } else {
                CancelAgainScreen();
            }
        } else if (code == 1) {
            // This branch handles a reward the same way as code 2, keyed on UserRewardVerified
            // instead.
            if (GameObject.Find("SenSDKEventPrefab").GetComponent<BrivoTraCallBackEvent>().UserRewardVerified != null) {
                ContinueGame();
                _playerSave.RewardedAdsWatchedCount += 1;
                if (_playerSave.IsMagicBuffBought) {
                    GameObject.Find("SenSDKEventPrefab").GetComponent<ApplovinAdsManager>().PrepareRewardedAds();
                    ReportManager.TGA.ReportVideoSourceStart("battle", "applovin");
                    if (!GameObject.Find("SenSDKEventPrefab").GetComponent<SenSDKManager>().IsRewardedAdAvailable()) {
                        GameObject.Find("SenSDKEventPrefab").GetComponent<SenSDKManager>().PrepareSenRewardedAds();
                        ReportManager.TGA.ReportVideoSourceStart("home", "synative");
                    }
                }
            } else {
                CancelAgainScreen();
            }
        }
    }

    void HandleAdShowResult(ShowResult result)
    {
        Debug.Log("UnityAdsCallback0");
        // A finished ad is reported and revives the hero, with the same follow-up as RestartGame.
        // Any other result ends the run.
        if (result == ShowResult.Finished)
        {
            Debug.Log("UnityAdsCallback1");
            ReportManager.TGA.ReportVideoPlaySuccess("result", "unity");
            ContinueGame();
            _playerSave.RewardedAdsWatchedCount++;
            if (_playerSave.IsMagicBuffBought)
            {
                GameObject.Find("SenSDKEventPrefab").GetComponent<ApplovinAdsManager>().PrepareRewardedAds();
                ReportManager.TGA.ReportVideoSourceStart("battle", "applovin");
                if (!GameObject.Find("SenSDKEventPrefab").GetComponent<SenSDKManager>().IsRewardedAdAvailable())
                {
                    GameObject.Find("SenSDKEventPrefab").GetComponent<SenSDKManager>().PrepareSenRewardedAds();
                    ReportManager.TGA.ReportVideoSourceStart("home", "synative");
                }
            }
        }
        else
        {
            Debug.Log("UnityAdsCallback2");
            CancelAgainScreen();
        }
    }

    void ContinueGame()
    {
        // Deactivating this object stops its coroutines at their next yield. RestartGame has no
        // yield left after ContinueGame, so its remaining lines still run.
        gameObject.SetActive(false);

        _UIToEnable.SetActive(true);

        var player = GameObject.FindGameObjectWithTag("Player");

        var life = player.GetComponent<ILife>();
        // CurrentLife gains a full Life on top of its current value: from -5 with Life 100, it
        // becomes 95.
        life.CurrentLife += life.Life;

        // The life bar is rebuilt by hand, and the hero plays its resurrection animation.
        player.GetComponent<LifebarUser>().CreateLifebarManualy();
        player.GetComponentInChildren<HeroAnimator>().Ressurect();

        _actionPanel = FindObjectOfType<ActionPanel>();
        // Ranged enemy attacks and minion spawning resume only when the action panel raises
        // SignFinished.
        _actionPanel.SignFinished += ActionPanelSignFinished;
    }

    private void ActionPanelSignFinished(object sender, System.EventArgs e)
    {
        // Unsubscribing first makes this run once per revive, since ContinueGame subscribes again
        // on each revive.
        _actionPanel.SignFinished -= ActionPanelSignFinished;
        var tutorialBlock = FindObjectOfType<BlockTutorial>();
        var tutorial = FindObjectOfType<Tutorial>();

        // Ranged enemies may attack again only when neither tutorial object exists. The null check
        // covers a level without a range manager.
        if (tutorialBlock == null && tutorial == null)
        {
            var rangeManager = FindObjectOfType<EnemyRangeAttackManager>();
            if (rangeManager != null)
            {
                rangeManager.CanAttacking = true;
            }
        }

        // Spawning restarts on the current boss's MinionsSpawner whether or not a tutorial is
        // present.
        Level.Instance.StageManager.BossInstance.GetComponent<MinionsSpawner>().StartSpawn();
    }

    void CancelAgainScreen()
    {
        gameObject.SetActive(false);

        // Ending the offer passes the current time to the interstitial ad manager, then asks
        // EndGameScreenManager for the next screen. Because IsShown is already true, that is the
        // restart screen.
        applovinAdsManager.PrepareOrShowInterstitialAds(Time.time);

        EndGameScreenManager.Instance.ShowEndGameScreen();
    }
}
