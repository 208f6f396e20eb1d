/*
 * Shows the localized stage label followed by the current stage number, set once at start.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Text))]
public class ShowCurrentStage : MonoBehaviour
{
    void Start()
    {
        // Stage 0 is shown as 1, matching the index that EndGameScreenManager reports.
        int stageIndex = Level.Instance.StageManager.CurrentStage == 0 ? 1 : Level.Instance.StageManager.CurrentStage;
        GetComponent<Text>().text = Localization.GetText("stage") + string.Format(" {0}", stageIndex);
    }
}
