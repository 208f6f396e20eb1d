/*
 * LineRenderer backend for the base static walk: clearing sets zero positions, and each visited
 * point is appended as a new position.
 */
using UnityEngine;

[RequireComponent(typeof(LineRenderer))]
public class StaticLineDrawingViaLR : BaseStaticLineDrawing
{
    private LineRenderer _lineRenderer;

    protected override void Awake()
    {
        // The base Awake must run so that the point creator and connector are fetched before Draw.
        base.Awake();
        _lineRenderer = GetComponent<LineRenderer>();
    }

    protected override void DrawPoint(Point point)
    {
        _lineRenderer.positionCount++;
        _lineRenderer.SetPosition(_lineRenderer.positionCount - 1, point.Position);
    }

    protected override void ClearDrawnPoints()
    {
        _lineRenderer.positionCount = 0;
    }
}
