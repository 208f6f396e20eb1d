/*
 * Checks and completes the block connection. A link is accepted only while blocking is active,
 * only as the first link of a swipe, and only between two block points. Blocking turns on a short
 * delay after ActionBlock raises BlockOn and turns off on BlockOff. Start registers this validator
 * with the panel's point connector.
 */
using System;
using System.Collections;
using UnityEngine;

public class BlockConnectValidator : MonoBehaviour, IConnectValidator
{

    [SerializeField] float _blockWorkDelay = 0.15f;

    private ActionPanel _actionPanel;
    private ActionBlock _actionBlock;
    private bool _isBlockWorking;
    private Coroutine _blockSetupCoroutine;

    public event EventHandler<EventArgs> ConnectComplete;

    public bool IsWayCorrect(Point point)
    {
        // Rejects the link while blocking is not yet active or once the sequence already holds two
        // or more points, so only a single two-point link can pass.
        if (!_isBlockWorking || _actionPanel.DynamicPointConnector.ConnectedPointsSequence.Count > 1)
        {
            return false;
        }


        if (_actionPanel.DynamicPointConnector.ConnectedPointsSequence.Count > 0)
        {
            bool firstPointFine = _actionPanel.DynamicPointConnector.ConnectedPointsSequence[0].IsBlockPoint;
            if (!firstPointFine)
            {
                return false;
            }
        }

        bool secondPointFine = point.IsBlockPoint;
        if (!secondPointFine)
        {
            return false;
        }

        return true;
    }

    public void TryComplete()
    {
        // The check runs only when the point creator reports exactly two connections.
        if (_actionPanel.PointCreator.GetConnectionsCount() != 2 || !_isBlockWorking)
        {
            return;
        }

        foreach (Point point in _actionPanel.PointCreator.Points)
        {
            if (point.ConnectedPoints.Count != 0 && point.IsBlockPoint && point.ConnectedPoints[0].IsBlockPoint)
            {
                OnConnectComplete();
                break;
            }
        }
    }

    protected void OnConnectComplete()
    {
        ConnectComplete?.Invoke(this, EventArgs.Empty);
    }

    private void Awake()
    {
        _actionPanel = FindObjectOfType<ActionPanel>();
        _actionBlock = FindObjectOfType<ActionBlock>();
    }

    private void Start()
    {
        _actionPanel.DynamicPointConnector.AddValidator(this);

        _actionBlock.BlockOn += BlockOn;
        _actionBlock.BlockOff += BlockOff;
    }

    private void BlockOn(object sender, EventArgs e)
    {
        _blockSetupCoroutine = StartCoroutine(TurnOnBlockingWithDelay());
    }

    private void BlockOff(object sender, EventArgs e)
    {
        StopCoroutine(_blockSetupCoroutine);
        _isBlockWorking = false;
    }

    /// <summary>
    /// Waits _blockWorkDelay seconds (0.15 by default) before block links are accepted.
    /// </summary>
    private IEnumerator TurnOnBlockingWithDelay()
    {
        yield return new WaitForSeconds(_blockWorkDelay);
        _isBlockWorking = true;
    }
}
