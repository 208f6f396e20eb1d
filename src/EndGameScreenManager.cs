/*
 * Decides which screen follows a defeat. The first call shows the try-again screen. Any later call
 * shows the restart screen instead, along with a possible video ad, a results report and the buff
 * pop-up. Awake publishes this instance through Instance so other scripts can call
 * ShowEndGameScreen without a reference.
 */
using Report;
using UnityEngine;

public class EndGameScreenManager : MonoBehaviour
{
    [SerializeField]
    TryAgainScreen _tryAgainScreen;

    [SerializeField]
    RestartScreen _restartScreen;

    [SerializeField]
    ShowMagicalBuffPopUpOnce _showMagicalBuffPopUpOnce;

    [SerializeField]
    GameObject _UIToDisable;

    [SerializeField]
    AdManager _adManager;

    [SerializeField]
    PlayerSave _playerSave;

    public static EndGameScreenManager Instance { get; private set; }

    public void ShowEndGameScreen()
    {
        _UIToDisable.SetActive(false);

        // IsShown stays true once the try-again screen has been shown, so the next call goes to
        // the results branch.
        if (!_tryAgainScreen.IsShown)
        {
            _tryAgainScreen.Show();
            ReportManager.TGA.ReportRevivalPopupShow();
        }
        else
        {
            if (_adManager.IsItTimeToShowVideoAd())
            {
                _adManager.ShowVideoAd();
            }

            _restartScreen.Show();
            var level = Level.Instance;
            // Stage 0 is reported as stage 1.
            int stageIndex = level.StageManager.CurrentStage == 0 ? 1 : level.StageManager.CurrentStage;
            int score = level.CalculatedScore;
            ReportManager.TGA.ReportResultPageShow(stageIndex, score, _playerSave.BestStage, _playerSave.BestScore, _playerSave.Gold, (int)_playerSave.SelectedHero);
            _showMagicalBuffPopUpOnce.Show();
        }

    }

    void Awake()
    {
        Instance = this;
    }
}
