/*
 * Shows the saved level and XP once at Start, with no later refresh; XP goes straight into
 * fillAmount, which Unity clamps to 0–1.
 */
using UnityEngine.UI;
using UnityEngine;

public class XPProgressBar : MonoBehaviour
{
    [SerializeField] private PlayerSave _playerSave = default;
    [SerializeField] private Text _levelText = default;
    [SerializeField] private Image _progressImage = default;
   
    private void Start()
    {
        _levelText.text = $"LEVEL {_playerSave.Level}";
        _progressImage.fillAmount = _playerSave.XP;
    }
}
