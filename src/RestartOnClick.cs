/*
 * Restarts the level from a button click, first setting up ads for the next run.
 */
using Report;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

[RequireComponent(typeof(Button))]
public class RestartOnClick : MonoBehaviour
{

	void Start()
    {
        GetComponent<Button>().onClick.AddListener(RestartGame);
    }

    void RestartGame()
    {
        // A rewarded ad from the first manager is always requested. The SenSDKManager's own
        // rewarded ad is requested only when none is ready, and each request is reported.
        GameObject.Find("SenSDKEventPrefab").GetComponent<ApplovinAdsManager>().PrepareRewardedAds();
        ReportManager.TGA.ReportVideoSourceStart("result", "applovin");
        if (!GameObject.Find("SenSDKEventPrefab").GetComponent<SenSDKManager>().IsRewardedAdAvailable())
        {
            GameObject.Find("SenSDKEventPrefab").GetComponent<SenSDKManager>().PrepareSenRewardedAds();
            ReportManager.TGA.ReportVideoSourceStart("home", "synative");
        }
        // The playicon is closed before the reload, and it is prepared again only when none
        // remains available.
        GameObject.Find("SenSDKEventPrefab").GetComponent<SenSDKManager>().ClosePlayicon(false);
        if (!GameObject.Find("SenSDKEventPrefab").GetComponent<SenSDKManager>().IsPlayiconAvailable(false))
        {
            GameObject.Find("SenSDKEventPrefab").GetComponent<SenSDKManager>().PreparePlayicon();
        }
        // Loading the scene by name replaces the current one, which ends this run.
        SceneManager.LoadScene("Level");
    }
}
