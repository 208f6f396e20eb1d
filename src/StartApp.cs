using com.adjust.sdk;
using Report;
using UnityEngine;
using UnityEngine.Advertisements;

public class StartApp : MonoBehaviour
{
    [SerializeField]
    private PlayerSave _playerSave;

    void Awake()
    {
#if UNITY_ANDROID
        ReportManager.TGA.initialize();
#elif UNITY_IOS
        ReportManager.TGA.initialize();
#endif
    }

    private void Start()
    {
        Advertisement.Initialize("YOUR_UNITY_ADS_GAME_ID");
#if UNITY_ANDROID
        ReportManager.TGA.ReportLoginAnonymous(DeviceUtil.GetDeviceID());
        if (_playerSave.IsFirstStartApp())
        {
            BrivoTraCallBackEvent.isFirstLogin = true;
            ReportManager.TGA.ReportDnu(
                    _playerSave.BestStage,
                    _playerSave.BestScore,
                    _playerSave.Gold,
                    (int)_playerSave.SelectedHero);
            ReportManager.TGA.ReportDau(
                    _playerSave.BestStage,
                    _playerSave.BestScore,
                    _playerSave.Gold,
                    (int)_playerSave.SelectedHero);

            AdjustAgent.AdjustEvent("YOUR_ADJUST_EVENT_TOKEN");
        }
        else
        {
            ReportManager.TGA.ReportDau(
                _playerSave.BestStage,
                _playerSave.BestScore,
                _playerSave.Gold,
                (int)_playerSave.SelectedHero);
        }
#elif UNITY_IOS
        ReportManager.TGA.ReportLoginAnonymous(DeviceUtil.GetDeviceID());
        if (_playerSave.IsFirstStartApp())
        {
            BrivoTraCallBackEvent.isFirstLogin = true;
            ReportManager.TGA.ReportDnu(
                    _playerSave.BestStage,
                    _playerSave.BestScore,
                    _playerSave.Gold,
                    (int)_playerSave.SelectedHero);
            ReportManager.TGA.ReportDau(
                    _playerSave.BestStage,
                    _playerSave.BestScore,
                    _playerSave.Gold,
                    (int)_playerSave.SelectedHero);

            AdjustAgent.AdjustEvent("YOUR_ADJUST_EVENT_TOKEN");
        }
        else
        {
            ReportManager.TGA.ReportDau(
                _playerSave.BestStage,
                _playerSave.BestScore,
                _playerSave.Gold,
                (int)_playerSave.SelectedHero);
        }
#endif
        _playerSave.setStartAppState();

        ReportManager.TGA.ReportCoinsCount(PlayerSave.GetInstance().Gold);
        GAAgent.LogScreen("Screen_Logo");
        Debug.Log("[SwipeMagic]>>GA-Screen_Logo");
    }
}
