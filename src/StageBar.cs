/*
 * Draws one marker per stage of a level and colours each as finished, current or future as the
 * level raises StageStarted and StageFinished. Stage numbers keep counting across levels, so the
 * marker index wraps at the number of stages per level. The first stage of each new pass resets
 * the whole bar.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class StageBar : MonoBehaviour
{
    [SerializeField]
    private Image _stageImagePrefab;
    [SerializeField]
    private Color _finishedStageColor;
    [SerializeField]
    private Color _currentStageColor;
    [SerializeField]
    private Color _futureStageColor;

    private Image[] _stagesImages;

    private void Start()
    {
        CreateStagesImages();
        Level.Instance.StageStarted += OnStageStarted;
        Level.Instance.StageFinished += OnStageFinished;
    }

    private void CreateStagesImages()
    {
        int stageCount = Level.Instance.StageCountPerLevel;
        _stagesImages = new Image[stageCount];
        for (int i = 0; i < stageCount; i++)
        {
            _stagesImages[i] = Instantiate(_stageImagePrefab, transform);
        }
        ResetColors();
    }

    private void ResetColors()
    {
        foreach (var image in _stagesImages)
        {
            image.color = _futureStageColor;
        }

        // The first marker starts as current because this also runs at creation, before any stage
        // event.
        _stagesImages[0].color = _currentStageColor;
    }

    private int GetRepeatableIndex()
    {
        int index = Level.Instance.StageManager.CurrentStage - 1;
        int stageCountPerLevel = Level.Instance.StageCountPerLevel;

        // Equals (CurrentStage - 1) mod stageCountPerLevel for non-negative values; for example,
        // stage 7 with 5 stages per level gives 6 - 5*1 = 1, the second marker.
        return index - stageCountPerLevel * (index / stageCountPerLevel);
    }

    private void OnStageStarted(object sender, EventArgs e)
    {
        int index = GetRepeatableIndex();

        // Index 0 starts a new pass through the level's stages, so the previous pass's colours are
        // cleared.
        if (index == 0)
        {
            ResetColors();
            return;
        }

        _stagesImages[index].color = _currentStageColor;
    }

    private void OnStageFinished(object sender, EventArgs e)
    {
        _stagesImages[GetRepeatableIndex()].color = _finishedStageColor;
    }
}
