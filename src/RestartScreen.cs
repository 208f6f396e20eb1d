/*
 * Records new bests before showing the restart screen. Score and stage are each saved only when
 * strictly higher than the stored best, so a tie leaves the best unchanged.
 */
using UnityEngine;
using UnityEngine.UI;

public class RestartScreen : MonoBehaviour
{
    [SerializeField]
    PlayerSave _playerSave;

    public void Show()
    {
        if (Level.Instance.CalculatedScore > _playerSave.BestScore)
        {
            _playerSave.BestScore = Level.Instance.CalculatedScore;
        }

        if (Level.Instance.StageManager.CurrentStage > _playerSave.BestStage)
        {
            _playerSave.BestStage = Level.Instance.StageManager.CurrentStage;

        }

        gameObject.SetActive(true);
    }

}
