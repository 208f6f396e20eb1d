/*
 * Draws the player's swipe on an OwnLineRenderer mesh. Each added point pins the current free end
 * and opens a new one, and Draw moves that free end to the touch. The line is cleared on Start and
 * after a failed connection; the handlers are subscribed in Awake.
 */
using System;
using UnityEngine;

[RequireComponent(typeof(OwnLineRenderer), typeof(IDynamicPointConnector))]
public class DynamicLineDrawingViaOLR : MonoBehaviour, IDynamicLineDrawing
{
    private OwnLineRenderer _ownLineRenderer;
    private IDynamicPointConnector _dynamicPointConnector;

    public void Draw(Vector2 touchPos)
    {
        _ownLineRenderer.SetLastPointPosition(touchPos);
    }

    public void Clear()
    {
        _ownLineRenderer.Clear();
    }

    private void PointAdded(object sender, PointEventArgs e)
    {
        // Pin the trailing end at the reached point first, then append a fresh end for the next
        // Draw calls to move.
        _ownLineRenderer.SetLastPointPosition(e.Point.Position);
        _ownLineRenderer.AddNewPointToEnd();
    }

    private void Awake()
    {
        _ownLineRenderer = GetComponent<OwnLineRenderer>();
        _dynamicPointConnector = GetComponent<IDynamicPointConnector>();
        _dynamicPointConnector.PointAdded += PointAdded;
        _dynamicPointConnector.ConnectFailed += ConnectFailed;
    }

    private void Start()
    {
        Clear();
    }

    private void ConnectFailed(object sender, EventArgs e)
    {
        Clear();
    }
}
