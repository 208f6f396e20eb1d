/*
 * Shows the current stage as a location name followed by loop and stage numbers. It refreshes at
 * start and on each StageStarted, and stage 0 is shown as stage 1.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

[RequireComponent(typeof(Text))]
public class StageLabel : StageLabelBase
{
    private Text _label;

    private void UpdateLabelText()
    {
        Level level = Level.Instance;
        int stage = level.StageManager.CurrentStage;
        // The location changes every StagesCountToChangeLocation stages and cycles through
        // LocationsNames.
        _label.text = GetStageName(stage == 0 ? 1 : stage, level.StagesConfiguration.StagesCountToChangeLocation, level.StagesConfiguration.LocationsNames);
    }

    void Start()
    {
        _label = GetComponent<Text>();
        UpdateLabelText();
        Level.Instance.StageStarted += OnStageStarted;
    }

    void OnStageStarted(object sender, EventArgs e)
    {
        UpdateLabelText();
    }
}
