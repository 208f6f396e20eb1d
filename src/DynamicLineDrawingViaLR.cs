/*
 * Draws the player's swipe with a Unity LineRenderer. Each point the dynamic connector adds is
 * fixed in place, while the last position trails the touch. The line is reset to one position on
 * Start and whenever a connection fails.
 */
using System;
using UnityEngine;

[RequireComponent(typeof(LineRenderer), typeof(IDynamicPointConnector))]
public class DynamicLineDrawingViaLR : MonoBehaviour, IDynamicLineDrawing
{
    private LineRenderer _lineRenderer;
    private IDynamicPointConnector _dynamicPointConnector;

    public void Draw(Vector2 touchPos)
    {
        // Below two positions, before any point is added, there is no trailing segment to move.
        if (_lineRenderer.positionCount < 2)
        {
            return;
        }

        _lineRenderer.SetPosition(_lineRenderer.positionCount - 1, touchPos);
    }

    public void Clear()
    {
        _lineRenderer.positionCount = 1;
    }

    private void PointAdded(object sender, PointEventArgs e)
    {
        // Grows the line by one and writes the point into the slot before last, so the last slot
        // stays the free end. For example, after Clear the count goes from 1 to 2, the point lands
        // at index 0 and Draw moves index 1.
        _lineRenderer.positionCount++;
        _lineRenderer.SetPosition(_lineRenderer.positionCount - 2, e.Point.Position);
    }

    private void Awake()
    {
        _lineRenderer = GetComponent<LineRenderer>();
        _dynamicPointConnector = GetComponent<IDynamicPointConnector>();
    }

    private void Start()
    {
        Clear();

        _dynamicPointConnector.PointAdded += PointAdded;
        _dynamicPointConnector.ConnectFailed += ConnectFailed;
    }

    private void ConnectFailed(object sender, EventArgs e)
    {
        Clear();
    }
}
