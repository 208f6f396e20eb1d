/*
 * Shows the localized best score label followed by the saved best score. It rebuilds the text
 * whenever Localization raises onLanguageChanged and unsubscribes when destroyed.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Text))]
public class ShowBestScore : MonoBehaviour
{
    [SerializeField]
    private PlayerSave _playerSave;

    private void Start()
    {
        // The score is read only here and on a language change, so a new best score appears only
        // after one of those.
        GetComponent<Text>().text = Localization.GetText("best_score") + string.Format("{0}", _playerSave.BestScore);
        Localization.GetInstance().onLanguageChanged += Handle_OnLanguageChanged;
    }

    private void Handle_OnLanguageChanged()
    {
        GetComponent<Text>().text = Localization.GetText("best_score") + string.Format("{0}", _playerSave.BestScore);
    }

    private void OnDestroy()
    {
        Localization.GetInstance().onLanguageChanged -= Handle_OnLanguageChanged;
    }
}
