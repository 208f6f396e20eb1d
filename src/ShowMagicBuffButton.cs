/*
 * At Start, shows the magic buff button and reports it once the saved best stage reaches the
 * threshold, 10 by default; it never hides the button.
 */
using Report;
using UnityEngine;

public class ShowMagicBuffButton : MonoBehaviour {

    [SerializeField]
    private PlayerSave _playerSave;
    [SerializeField]
    private GameObject _magicButton;
    [SerializeField]
    private int _stageToShowBuffButton = 10;

    private void Start()
    {
        if (_playerSave.BestStage >= _stageToShowBuffButton)
        {
            _magicButton.SetActive(true);
			ReportManager.TGA.ReportBuyBuffShow ();
        }
    }
}
