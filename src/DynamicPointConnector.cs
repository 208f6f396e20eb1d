/*
 * Turns touch positions into a chain of connected points. For each touch, TryConnect scans the
 * creator's points and treats a point as hit when the touch lies inside its radius, which is
 * shrunk for points that no validator accepts. A hit point is linked to the previous hit and
 * recorded in ConnectedPointsSequence. An accepted point raises PointAdded and lets every
 * validator try to complete. A rejected point is still linked and recorded, then ConnectFailed is
 * raised. Clear resets the chain and the creator's connections.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

[RequireComponent(typeof(IPointCreator))]
public class DynamicPointConnector : MonoBehaviour, IDynamicPointConnector
{
    private IPointCreator _pointCreator;        
    private Point _lastSwipedPoint;    
    /// <summary>
    /// With no validators, Any returns false, so every point counts as a wrong way and uses the
    /// reduced radius.
    /// </summary>
    private List<IConnectValidator> _validators = new List<IConnectValidator>();
    [SerializeField]
    private float _radiusScaleForWrongPoint = 0.3f;

    public List<Point> ConnectedPointsSequence { get; private set; } = new List<Point>();

    public event EventHandler<PointEventArgs> PointAdded;
    public event EventHandler<EventArgs> ConnectFailed;

    public void TryConnect(Vector2 touchPos)
    {
        foreach (Point point in _pointCreator.Points)
        {
            bool wayIsCorrect = _validators.Any(v => v.IsWayCorrect(point));
            // For example, with radius 1 and the default scale of 0.3, a wrong-way point must be
            // touched within 0.3 of its centre.
            float radiusModifier = wayIsCorrect ? 1 : _radiusScaleForWrongPoint;
            if (IsPointTouched(point, touchPos, radiusModifier))
            {               
                // If the touched point contains the last swiped point, or is that point, the touch
                // changes nothing and the scan stops.
                bool contains = point.Contains(_lastSwipedPoint);
                bool isLastPoint = _lastSwipedPoint != null && _lastSwipedPoint == point;
                if (contains || isLastPoint)
                {
                    break;
                }

                // The first point of a chain has no predecessor, so it is only recorded.
                if (_lastSwipedPoint != null)
                {                    
                    point.Connect(_lastSwipedPoint);
                }
                _lastSwipedPoint = point;
                ConnectedPointsSequence.Add(_lastSwipedPoint);

                if (!wayIsCorrect)
                {
                    OnConnectFailed();
                    return;
                }

                OnPointAdded(point);

                // The scan continues after an accepted point, so one touch over overlapping radii
                // can add several points.
                foreach (var validator in _validators)
                {
                    validator.TryComplete();
                }
            }
        }
    }

    public void Clear()
    {
        _lastSwipedPoint = null;
        ConnectedPointsSequence.Clear();
        _pointCreator.ClearConnections();
    }

    public void AddValidator(IConnectValidator validator) => _validators.Add(validator);

    protected virtual void OnPointAdded(Point point)
    {
        PointAdded?.Invoke(this, new PointEventArgs { Point = point });
    }

    protected virtual void OnConnectFailed()
    {
        ConnectFailed?.Invoke(this, EventArgs.Empty);
    }

    private bool IsPointTouched(Point point, Vector2 touchPos, float radiusModifier)
    {
        float modifiedRadius = point.Radius * radiusModifier;
        // Compares squared distances, which avoids a square root. The comparison is strict, so a
        // touch exactly on the radius, such as distance 0.5 for radius 0.5, does not count.
        return Mathf.Pow(touchPos.x - point.Position.x, 2) + Mathf.Pow(touchPos.y - point.Position.y, 2) < Mathf.Pow(modifiedRadius, 2);
    }

    private void Awake()
    {
        _pointCreator = GetComponent<IPointCreator>();        
    }
}
