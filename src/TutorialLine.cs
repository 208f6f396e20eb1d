/*
 * Animates a tutorial hint: a UI pointer slides from point to point while a LineRenderer grows a
 * line behind it through each point's world position. ShowHelp starts the coroutine and shows the
 * pointer and tip text; CancelShowHelp stops it and clears the line; on natural completion only
 * the pointer is hidden and HelpShowEnded is raised. Awake must have cached the LineRenderer
 * before either is called.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class TutorialLine : MonoBehaviour
{
    [SerializeField]
    private RectTransform _pointer;
    [SerializeField]
    private GameObject _tipText;

    #region Render Line
    private LineRenderer _lineRenderer;
    #endregion

    private Point[] _points;
    private Vector2 _startPosPointer, _endPosPointer;
    private Vector2 _startLinePos, _endLinePos;

    float percent = 0.0f;

    public event EventHandler<EventArgs> HelpShowEnded;

    public void ShowHelp(Point[] points)
    {
        _points = points;
        StartCoroutine(ConnectPointsWithTutorialLine());

        _pointer.gameObject.SetActive(true);
        _tipText.SetActive(true);
    }

    public void CancelShowHelp() 
    {
        StopAllCoroutines();
        _pointer.gameObject.SetActive(false);
        _tipText.SetActive(false);
        // Resetting positionCount erases the partly drawn line.
        _lineRenderer.positionCount = 0;
    }

    protected void OnHelpShowEnded()
    {
        if (HelpShowEnded == null) return;
        HelpShowEnded(this, EventArgs.Empty);
    }

    IEnumerator ConnectPointsWithTutorialLine()
    {
        // With n points there are n-1 segments; fewer than two points skips the loop and ends at
        // once.
        var count = _points.Length - 1;
        for (int i = 0; i < count; i++)
        {
            _startPosPointer = _points[i].GetComponent<RectTransform>().anchoredPosition;
            _endPosPointer = _points[i + 1].GetComponent<RectTransform>().anchoredPosition;
            _startLinePos = _points[i].transform.position;
            _endLinePos = _points[i + 1].transform.position;

            //set the render line to starting position
            _lineRenderer.positionCount = i + 2;
            _lineRenderer.SetPosition(i, _startLinePos);
            _lineRenderer.SetPosition(i + 1, _startLinePos);

            // Each segment takes 100 steps, yielding every second step, so about 50 frames; e.g.
            // j=50 puts both pointer and line end at the midpoint.
            for (int j = 1; j <= 100; j++)
            {
                percent = j / 100f;
                _pointer.anchoredPosition = Vector2.Lerp(_startPosPointer, _endPosPointer, percent);
                if (j > 10) //prevent the second point to jump back to first position at start
                    _lineRenderer.SetPosition(i + 1, Vector2.Lerp(_startLinePos, _endLinePos, percent));
                if (j % 2 == 0)
                    yield return new WaitForEndOfFrame();
            }
        }

        _pointer.gameObject.SetActive(false);
        OnHelpShowEnded();
    }

    #region Mono
    private void Awake()
    {
        _lineRenderer = GetComponent<LineRenderer>();
    }
    #endregion
}
