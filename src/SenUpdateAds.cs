/*
 * Periodically requests an app-wall ad through the SenSDKManager on the same GameObject, once SDK
 * config has succeeded and the stored scene is not Logo. Update adds frame time to a timer. Every
 * 120 seconds it subtracts 120 and calls PrepareSenAppWall when the availability callback or the
 * manager reports no wall ready. isDoOncePreloadSenWall is raised on such a request and dropped
 * after the timer passes 20 seconds. ResetTime restarts the cycle.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
public class SenUpdateAds : MonoBehaviour
{
    [SerializeField]
    private PlayerSave _playerSave;
    private System.DateTime _readyTime;
    private float tryPreloadTime;

    private float tryPreloadTimeifShow;
    private float tryPreloadTimeifShow2;
    private SenSDKManager senSDKManager;

    /// <summary>
    /// 限时折扣轮播图
    /// </summary>
    public static bool giftBoxActive = false;
    bool isFirstInMenu = true;
    Scene scene;
    private void Start()
    {
        // A SenSDKManager must be on this GameObject, because Update dereferences it when the
        // 120-second timer fires.
        senSDKManager = GetComponent<SenSDKManager>();
        // Update compares against this stored scene. It changes only when GetSceneName is called.
        scene = SceneManager.GetActiveScene();
    }
    public string GetSceneName()
    {
        scene = SceneManager.GetActiveScene();
        return scene.name;
    }
    public static bool isFirstShowBuffPanel = false;
    public static bool isSenAppWallCanUse = false;
    public static bool isDoOncePreloadSenWall = false;

    public void ResetTime()
    {
        tryPreloadTimeifShow = 0f;
    }
    public void ResetTime2()
    {
        tryPreloadTimeifShow2 = 0f;


    }
    private void Update()
    {
        if (BrivoTraCallBackEvent.instance.ConfigSuccess != 1)
        {
            return;
        }
        if (scene.name == "Logo")
        {
            return;
        }

        // Example: at 120.03 s the block below subtracts 120, leaving 0.03, and sets
        // isDoOncePreloadSenWall if it prepares; the flag returns to false once the timer reaches
        // 20 again.
        tryPreloadTimeifShow += Time.deltaTime;
        if (tryPreloadTimeifShow >=20f)
        {
            isDoOncePreloadSenWall = false;

        }
        if (tryPreloadTimeifShow / 120f >= 1f)
        {

            Debug.Log("[SwipeMagic]>>tryPreloadTimeifShow" + tryPreloadTimeifShow);
            tryPreloadTimeifShow -= 120f;
            // Short-circuits: with no availability event yet, it prepares without reading
            // isAvailable or asking the manager.
            if (BrivoTraCallBackEvent.instance.OnAdWallAvailabilityChanged == null || !BrivoTraCallBackEvent.instance.OnAdWallAvailabilityChanged.isAvailable || !senSDKManager.IsAdWallAvailable())
            {
                isDoOncePreloadSenWall = true;
                senSDKManager.PrepareSenAppWall();
            }
        }

    }
    public static bool isFirstCheckGiftBox = true;
}
