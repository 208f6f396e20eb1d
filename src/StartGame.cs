/*
 * Home-screen start button. On click it reports the press, shows a covering panel, prepares
 * rewarded ads, closes the play icon and loads the configured scene after half a second. It also
 * manages a play icon through SenSDKManager. The icon is shown at once if it is available;
 * otherwise it is prepared once config has succeeded and checked every 30 frames until it can be
 * shown. Showing the icon pauses a particle effect found by name shortly afterward.
 * _bPreparePlayIcon stops Start and Update from both preparing the icon.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System.Collections;


public class StartGame : MonoBehaviour
{
    [SerializeField] string _sceneName = "Level";
    [SerializeField] GameObject _hidePanel;
    [SerializeField] PlayerSave _playerSave;
    private Button _button;
    SenSDKManager _senSDKManager;

    bool _bPreparePlayIcon = false;
    bool _bWaitPlayIconLoaded = false;
    int _checkDelayCount = 0;
    /// <summary>
    /// Update runs its checks only on frames where frameCount is a multiple of this value; with 30,
    /// those are frames 30, 60, 90 and so on.
    /// </summary>
    int _checkByFrames = 30;

    private void Start()
    {
        _button = GetComponent<Button>();
        _button.onClick.AddListener(StartGameOnClick);

        _senSDKManager = GameObject.Find("SenSDKEventPrefab").GetComponent<SenSDKManager>();

        //TGA统计首页显示次数
        Report.ReportManager.TGA.ReportHomePageShow();

        if (!_senSDKManager.IsPlayiconAvailable())
        {
            // Update picks up this flag and shows the icon once it becomes available, unless the
            // SDK's static flag says it is hidden in the menu scene.
            _bWaitPlayIconLoaded = true;

            if (BrivoTraCallBackEvent.instance.ConfigSuccess == 1)
            {
                Debug.Log("startGame _______PreparePlayicon");
                _bPreparePlayIcon = true;
                _senSDKManager.PreparePlayicon();
            }
        }
        else
        {
            //首页显示时间较短，取消延时展示
            _senSDKManager.ShowPlayicon();

            //暂停动效
            StartCoroutine(PauseEffects());
        }
    }


    IEnumerator doPreparePlayIcon()
    {
        yield return new WaitForSeconds(5f);
        _senSDKManager.PreparePlayicon();
        _senSDKManager.PreparePlayicon();
    }

    IEnumerator doShowPlayIcon()
    {
        yield return new WaitForSeconds(0.5f);
        _senSDKManager.ShowPlayicon();
        yield return new WaitForEndOfFrame();
    }


    IEnumerator PauseEffects()
    {
        // Waits a short time before looking for the effect object, which must exist under that
        // name by then.
        yield return new WaitForSeconds(0.1f);

        //暂停动效
        GameObject.Find("SpinPortalRed").GetComponentInChildren<ParticleSystem>().Pause(true);

        yield return new WaitForEndOfFrame();
    }


    void Update()
    {
        if (Time.frameCount % _checkByFrames != 0)
        {
            return;
        }


        //pre load playicon
        if (BrivoTraCallBackEvent.instance.ConfigSuccess == 1
            && !_bPreparePlayIcon)
        {
            _bPreparePlayIcon = true;
            _senSDKManager.PreparePlayicon();
        }


        if (_bWaitPlayIconLoaded && !SenSDKManager.isPlayIconHideInMenuScene)
        {
            if (_senSDKManager.IsPlayiconAvailable())
            {
                _bWaitPlayIconLoaded = false;

                //首页显示时间较短，取消延时展示
                _senSDKManager.ShowPlayicon();

                //暂停动效
                StartCoroutine(PauseEffects());
            }
        }

    }

    private void StartGameOnClick()
    {
        //TGA统计点击play的次数
        Report.ReportManager.TGA.ReportPlayBtnClick(_playerSave.BestStage, _playerSave.BestScore, _playerSave.Gold, (int)_playerSave.SelectedHero);

        _hidePanel.SetActive(true);

        GameObject.Find("SenSDKEventPrefab").GetComponent<ApplovinAdsManager>().PrepareRewardedAds();
        Report.ReportManager.TGA.ReportVideoSourceStart("home", "applovin");

        // The SDK's own rewarded ad is prepared, and its source start reported, only if one is not
        // already loaded.
        bool isSenRewardedAdAvailable = _senSDKManager.IsRewardedAdAvailable();

        if (!isSenRewardedAdAvailable)
        {
            _senSDKManager.PrepareSenRewardedAds();
            Report.ReportManager.TGA.ReportVideoSourceStart("home", "synative");
        }

        //关闭延时展示的动效Coroutine
        StopCoroutine(doShowPlayIcon());

        //取消动效
        StopCoroutine(PauseEffects());


        //进入战斗,关闭playicon
        _senSDKManager.ClosePlayicon();

        //预加载下一个playicon
        if (!_senSDKManager.IsPlayiconAvailable(false))
        {
            _senSDKManager.PreparePlayicon();
        }

        // Waits half a second before the scene is loaded.
        StartCoroutine(LoadGameSceneWithDelay(0.5f));
    }

    private IEnumerator LoadGameSceneWithDelay(float delay)
    {
        yield return new WaitForSeconds(delay);
        SceneManager.LoadScene(_sceneName);
    }


}
