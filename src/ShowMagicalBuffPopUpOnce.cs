/*
 * Show opens the magic buff pop-up only the first time the current stage reaches the threshold.
 * The saved IsMagicBuffShowed flag blocks later calls, and SenUpdateAds.isFirstShowBuffPanel is
 * set before the pop-up opens.
 */
using UnityEngine;

public class ShowMagicalBuffPopUpOnce : MonoBehaviour {

    [SerializeField]
    private PlayerSave _playerSave;
    [SerializeField]
    private GameObject _magicalBuffPopUp;
    [SerializeField]
    private int _stageToShow = 10;

    public void Show()
    {
        if (!_playerSave.IsMagicBuffShowed && Level.Instance.StageManager.CurrentStage >= _stageToShow)
        {
            SenUpdateAds.isFirstShowBuffPanel = true;
            _magicalBuffPopUp.SetActive(true);
            _playerSave.IsMagicBuffShowed = true;
        }
    }
}
