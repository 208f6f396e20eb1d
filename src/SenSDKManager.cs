/*
 * Wraps SenAgent for three ad placements: an app wall, a rewarded ad, and a play icon that has a
 * second placement id used for the menu scene. Each placement follows a prepare, check, show
 * sequence. Prepare asks SenAgent to load, the Is...Available methods query it, and the Show
 * methods check availability again before displaying and log when nothing is ready. The app-wall
 * and rewarded flags record that a prepare was requested and are cleared once a show goes through;
 * this class only exposes them through properties. The play-icon methods take showInMenuScene to
 * pick between the two placement ids.
 */
using UnityEngine;

/// <summary>
/// Wraps the SenAgent calls for the offer wall, rewarded ad and play icon. Every instance method
/// returns early (false or nothing) unless BrivoTraCallBackEvent.instance.ConfigSuccess is 1.
/// </summary>
public class SenSDKManager : MonoBehaviour
{

    /// <summary>
    /// Placement ids passed to the SenAgent calls below; the rewarded, app-wall and first play-icon
    /// ids serve the default placements, and the second play-icon id serves the menu-scene
    /// placement.
    /// </summary>
    const string senRewardedPid = "YOUR_REWARDED_PID";
    const string senAppWallPid = "YOUR_APPWALL_PID";
    const string senPlayiconPid = "YOUR_PLAYICON_PID";
    const string senPlayiconPid2 = "YOUR_PLAYICON_PID2";

    /// <summary>
    /// Set true by PrepareSenAppWall and false after ShowSenAppWall finds an ad; the public setter
    /// lets callers overwrite it, and no method here reads it before acting.
    /// </summary>
    bool didAppWallPrepare = false;
    public bool DidPrepare
    {
        get { return didAppWallPrepare; }
        set { didAppWallPrepare = value; }
    }
    /// <summary>
    /// Set true by PrepareSenRewardedAds and false after ShowSenRewardedAds finds an ad; like the
    /// app-wall flag, no method here reads it to decide whether to prepare or show.
    /// </summary>
    bool didRewardedPrepare = false;
    public bool DidRewardedPrepare
    {
        get { return didRewardedPrepare; }
        set { didRewardedPrepare = value; }
    }


    private void Awake()
    {
        SenAgent.SetSenKey("");
    }
    #region AppWall
    /// <summary>
    /// Returns false while config has not succeeded, otherwise returns SenAgent's answer for the
    /// app-wall id, without logging that answer.
    /// </summary>
    public bool IsAdWallAvailable()
    {
        if (BrivoTraCallBackEvent.instance.ConfigSuccess != 1)
        {
            Debug.Log("[SenSDK]>>Failed to initialize.");
            return false;
        }

        return SenAgent.IsAdWallAvailable(senAppWallPid);
    }

    /// <summary>
    /// 拉SenAppWall广告
    /// </summary>
    public void PrepareSenAppWall()
    {
        if (BrivoTraCallBackEvent.instance.ConfigSuccess != 1)
        {
            Debug.Log("[SenSDK]>>Failed to initialize.");
            return;
        }
        Debug.Log("[SenSDK]>>PrepareSenAppWall[拉取广告墙行为]");

        // The load request, the preload report and the flag are issued in sequence without
        // waiting, so the flag means a request was sent, not that an ad has loaded.
        SenAgent.PrepareAdWall(senAppWallPid);
        Report.ReportManager.TGA.ReportVideoSourcePreload();
        didAppWallPrepare = true;
    }

    /// <summary>
    /// 展示PrepareSenAppWall拉取到的广告数据（拉过广告再展示）
    /// </summary>
    public void ShowSenAppWall()
    {
        if (BrivoTraCallBackEvent.instance.ConfigSuccess != 1)
        {
            Debug.Log("[SenSDK]>>Failed to initialize.");
            return;
        }
        // Availability is asked again here because didAppWallPrepare only tracks requests.
        if (SenAgent.IsAdWallAvailable(senAppWallPid))
        {
            SenAgent.ShowAdWall(senAppWallPid);
            // Cleared only on the show path, so a failed availability check leaves the flag
            // unchanged.
            didAppWallPrepare = false;
        }
        else
        {
            Debug.Log("[SenSDK]>>SenAppwall is failure");
        }
    }
    #endregion
    #region RewardedAd

    /// <summary>
    /// IsRewardedAdAvailable
    /// </summary>
    /// <returns></returns>
    public bool IsRewardedAdAvailable()
    {
        if (BrivoTraCallBackEvent.instance.ConfigSuccess != 1)
        {
            Debug.Log("[SenSDK]>>Failed to initialize.");
            return false;
        }

        return SenAgent.IsRewardedAdAvailable(senRewardedPid);
    }

    /// <summary>
    /// 拉SenRewardedAds广告
    /// </summary>
    public void PrepareSenRewardedAds()
    {
        if (BrivoTraCallBackEvent.instance.ConfigSuccess != 1)
        {
            Debug.Log("[SenSDK]>>Failed to initialize.");
            return;
        }
        Debug.Log("[SenSDK]>>PrepareSenRewardedAds[拉取奖励视频行为]");

        // Unlike the app-wall request, no preload report is sent to ReportManager here.
        SenAgent.PrepareRewardedAd(senRewardedPid);
        didRewardedPrepare = true;
    }

    /// <summary>
    /// 展示prepareSenRewardedAds拉取到的广告数据（拉过广告再展示）
    /// </summary>
    public void ShowSenRewardedAds()
    {
        if (BrivoTraCallBackEvent.instance.ConfigSuccess != 1)
        {
            Debug.Log("[SenSDK]>>Failed to initialize.");
            return;
        }
        if (SenAgent.IsRewardedAdAvailable(senRewardedPid))
        {
            SenAgent.ShowRewardedAd(senRewardedPid);
            // Cleared right after the show call; nothing from ShowRewardedAd is checked before the
            // flag drops and the log is written.
            didRewardedPrepare = false;
            Debug.Log("[SenSDK]>>Did showAds");
        }
        else
        {
            Debug.Log("[SenSDK]>>SenRewardedAd is failure");
        }
    }
    #endregion
    #region Playicon
    /// <summary>
    /// IsPlayiconAvailable
    /// </summary>
    /// <param name="showInMenuScene">此处用于区分是否显示在MenuScene</param>
    /// <returns></returns>
    public bool IsPlayiconAvailable(bool showInMenuScene = false)
    {
        if (BrivoTraCallBackEvent.instance.ConfigSuccess != 1)
        {
            Debug.Log("[SenSDK]>>Failed to initialize.");
            return false;
        }
        // Example: IsPlayiconAvailable(true) queries senPlayiconPid2 and logs the result, while
        // the default false queries senPlayiconPid.
        bool isAvailable = false;
        if (showInMenuScene)
        {
            isAvailable = SenAgent.IsPlayiconAvailable(senPlayiconPid2);
        }
        else
        {
            isAvailable = SenAgent.IsPlayiconAvailable(senPlayiconPid);
        }
        Debug.Log("[SenSDK]>>Do IsPlayiconAvailable = " + isAvailable);
        return isAvailable;
    }


    /// <summary>
    /// 拉Playicon广告
    /// </summary>
    public void PreparePlayicon()
    {
        if (BrivoTraCallBackEvent.instance.ConfigSuccess != 1)
        {
            Debug.Log("[SenSDK]>>Failed to initialize.");
            return;
        }
        Debug.Log("[SenSDK]>>PreparePlayicon[拉取Playicon行为]");

        // Both play-icon placements are requested together, so one call prepares the icon for the
        // menu scene and for the other scenes.
        SenAgent.PreparePlayicon(senPlayiconPid);
        SenAgent.PreparePlayicon(senPlayiconPid2);
    }

    /// <summary>
    /// 展示PreparePlayicon拉取到的广告数据（拉过广告再展示）
    /// </summary>
    /// <param name="showInMenuScene">此处用于区分是否显示在MenuScene</param>
    public void ShowPlayicon(bool showInMenuScene = false)
    {
        if (BrivoTraCallBackEvent.instance.ConfigSuccess != 1)
        {
            Debug.Log("[SenSDK]>>Failed to initialize.");
            return;
        }
        if (showInMenuScene)
        {
            if (SenAgent.IsPlayiconAvailable(senPlayiconPid2))
            {
                // The menu-scene placement is shown with its own fixed layout arguments, which
                // differ from those in the non-menu branch.
                SenAgent.ShowPlayicon(senPlayiconPid2, 736, -774, 280, 346, -14, 1080, 1920);
            }
            else
            {
                Debug.Log("[SenSDK]>>SenPlayiconAd is failure");
            }

        }
        else
        {
            if (SenAgent.IsPlayiconAvailable(senPlayiconPid))
            {
                SenAgent.ShowPlayicon(senPlayiconPid, 570, -810, 420, 504, -8, 1080, 1920);
            }
            else
            {
                Debug.Log("[SenSDK]>>SenPlayiconAd is failure");
            }
        }
    }

    /// <summary>
    /// 关闭PlayIcon
    /// </summary>
    /// <param name="showInMenuScene">此处用于区分是否显示在MenuScene</param>
    public void ClosePlayicon(bool showInMenuScene = false)
    {
        if (BrivoTraCallBackEvent.instance.ConfigSuccess != 1)
        {
            Debug.Log("[SenSDK]>>Failed to initialize.");
            return;
        }
        if (showInMenuScene)
        {
            // Closes only the placement chosen by showInMenuScene and leaves the other icon as it
            // is.
            SenAgent.ClosePlayicon(senPlayiconPid2);
        }
        else
        {
            SenAgent.ClosePlayicon(senPlayiconPid);
        }
    }

    /// <summary>
    /// Written only by ShowOrHidePlayIconView for the menu placement, so it holds the last hide
    /// request sent there; the non-menu placement has no such mirror.
    /// </summary>
    public static bool isPlayIconHideInMenuScene = false;

    /// <summary>
    /// 此API用于暂时关闭PlayIcon
    /// </summary>
    /// <param name="isHide">true：不展示;false：展示;</param>
    public void ShowOrHidePlayIconView(bool isHide, bool showInMenuScene = false)
    {
        if (BrivoTraCallBackEvent.instance.ConfigSuccess != 1)
        {
            Debug.Log("[SenSDK]>>Failed to initialize.");
            return;
        }
        if (showInMenuScene)
        {
            isPlayIconHideInMenuScene = isHide;
            SenAgent.ShowOrHidePlayIconView(senPlayiconPid2, isHide);
        }
        else
        {
            SenAgent.ShowOrHidePlayIconView(senPlayiconPid, isHide);
        }

    }
    #endregion

    /// <summary>
    /// 设置SenSDKGDPR属性为true
    /// </summary>
    public static void SetGDPR()
    {
        // Static, so it can be called without an instance, and it skips the ConfigSuccess check
        // that every instance method makes.
        SenAgent.SetGDPR(true);
    }
}
