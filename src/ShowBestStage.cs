/*
 * Shows the localized best stage label followed by the saved best stage. It rebuilds the text
 * whenever Localization raises onLanguageChanged and unsubscribes when destroyed.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Text))]
public class ShowBestStage : MonoBehaviour
{
    [SerializeField]
    private PlayerSave _playerSave;

    private void Start ()
    {
        // The format puts a space before the stage number, which is refreshed only here or on a
        // language change.
        GetComponent<Text>().text = Localization.GetText("best_stage") + string.Format(" {0}", _playerSave.BestStage);
        Localization.GetInstance().onLanguageChanged += Handle_OnLanguageChanged;
    }

    private void Handle_OnLanguageChanged()
    {
        GetComponent<Text>().text = Localization.GetText("best_stage") + string.Format(" {0}", _playerSave.BestStage);
    }

    private void OnDestroy()
    {
        Localization.GetInstance().onLanguageChanged -= Handle_OnLanguageChanged;
    }
}
