/*
 * Shows the current stage number after a localized prefix. The label is refreshed at start and
 * whenever the level raises StageStarted.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

[RequireComponent(typeof(Text))]
public class CurrentStageNumber : MonoBehaviour 
{
    private Text _label;

    private void UpdateLabelText()
    {
        Level level = Level.Instance;
        // Stage 0 is displayed as 1.
        var stage = level.StageManager.CurrentStage == 0 ? 1 : level.StageManager.CurrentStage;
        _label.text = string.Format("STAGE {0}", stage);
        _label.text = Localization.GetText("current_stage") + string.Format(" {0}",stage);
    }

    void Start () 
    {
        _label = GetComponent<Text>();
        UpdateLabelText();
        Level.Instance.StageStarted += OnStageStarted;
    }

    void OnStageStarted (object sender, EventArgs e) 
    {
        UpdateLabelText();
    }
}
