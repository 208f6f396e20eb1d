/*
 * OwnLineRenderer backend for the base static walk: clearing resets the mesh, and each visited
 * point becomes a new segment end.
 */
using UnityEngine;

[RequireComponent(typeof(OwnLineRenderer))]
public class StaticLineDrawingViaOLR : BaseStaticLineDrawing
{
    private OwnLineRenderer _ownLineRenderer;

    protected override void Awake()
    {
        base.Awake();
        _ownLineRenderer = GetComponent<OwnLineRenderer>();
    }

    protected override void DrawPoint(Point point)
    {
        // The slot is appended first so SetLastPointPosition writes the new point and builds the
        // segment from the previous one.
        _ownLineRenderer.AddNewPointToEnd();
        _ownLineRenderer.SetLastPointPosition(point.Position);
    }

    protected override void ClearDrawnPoints()
    {
        _ownLineRenderer.Clear();
    }
}
