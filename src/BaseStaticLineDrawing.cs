/*
 * Walks the connection graph that a static connector has built over the creator's points and hands
 * each point, in path order, to a subclass that renders it. Draw first clears earlier output, then
 * picks a start point: any point with two or more links for a looped shape, or a point with
 * exactly one link for an open chain. From there it keeps following the first neighbour not yet
 * drawn. For a looped shape it appends the start point again so the line closes. The two
 * components are fetched in Awake, so Draw needs Awake to have run.
 */
using System.Collections.Generic;
using UnityEngine;

[RequireComponent(typeof(IPointCreator), typeof(IStaticPointConnector))]
public abstract class BaseStaticLineDrawing : MonoBehaviour, IStaticLineDrawing
{
    private IPointCreator _pointCreator;
    private IStaticPointConnector _staticPointConnector;
    /// <summary>
    /// Visited points in draw order; TakeNext skips these so the walk never turns back. Contains is
    /// a linear search, so the walk costs grows with the square of the path length.
    /// </summary>
    private List<Point> _drawnPoints = new List<Point>();

    public void Draw()
    {
        _drawnPoints.Clear();
        ClearDrawnPoints();

        // Null when no matching point exists; nothing is drawn then.
        Point startPoint = TakeStartPoint();
        if (startPoint == null)
        {
            return;
        }

        Point drawingPoint = startPoint;
        do
        {            
            DrawPoint(drawingPoint);
            _drawnPoints.Add(drawingPoint);
            drawingPoint = TakeNext(drawingPoint);
        }
        while (drawingPoint != null && drawingPoint != startPoint);

        if (_staticPointConnector.IsLooped)
        {
            DrawPoint(startPoint);
            _drawnPoints.Add(startPoint);
        }
    }

    protected abstract void DrawPoint(Point point);

    protected abstract void ClearDrawnPoints();

    protected virtual void Awake()
    {
        _pointCreator = GetComponent<IPointCreator>();
        _staticPointConnector = GetComponent<IStaticPointConnector>();
    }

    private Point TakeStartPoint()
    {
        bool isLoopedLevel = _staticPointConnector.IsLooped;
        // A loop has no one-link end to start from, so any linked point works. An open chain must
        // start at an end so that a one-direction walk covers all of it.
        return isLoopedLevel ? TakeAnyPointWithConnections() : TakeOneConnectionPoint();
    }

    private Point TakeAnyPointWithConnections()
    {
        foreach (Point point in _pointCreator.Points)
        {
            if (point.ConnectedPoints.Count > 1)
            {
                return point;
            }
        }

        return null;
    }

    private Point TakeOneConnectionPoint()
    {
        foreach (Point point in _pointCreator.Points)
        {
            if (point.ConnectedPoints.Count == 1)
            {
                return point;
            }
        }

        return null;
    }

    /// <summary>
    /// Returns the first unvisited neighbour, or null to end the walk. For the chain A-B-C from A,
    /// the walk goes A, then B, then C; C's only neighbour B is already drawn, so it returns null.
    /// </summary>
    private Point TakeNext(Point point)
    {
        foreach (Point connected in point.ConnectedPoints)
        {
            if (!_drawnPoints.Contains(connected))
            {
                return connected;
            }
        }

        return null;
    }
}
