/*
 * Builds a random shape from the creator's points. It picks a random count, links that many
 * distinct, randomly chosen points into a chain, and with even odds closes the chain into a loop.
 * ConnectPointsRandomly repeats this until the creator's connection sequence differs from the one
 * before the call, so consecutive shapes differ. IsLooped tells the static drawing whether to
 * close the line.
 */
using System.Collections.Generic;
using UnityEngine;

[RequireComponent(typeof(IPointCreator))]
public class StaticPointConnector : MonoBehaviour, IStaticPointConnector
{
    /// <summary>
    /// Smallest chain length offered by RandomConnectsCount.
    /// </summary>
    private static readonly int MinNumber = 3;

    public bool IsLooped { get; private set; }

    private IPointCreator _pointCreator;


    public void ConnectPointsRandomly()
    {
        IList<int> prevShape;
        do
        {
            prevShape = _pointCreator.GetConnectionsSequence();
            _pointCreator.ClearConnections();
            ConnectPoints();
        }
        while (IsShapeSame(prevShape));
    }

    public void ConnectPoints()
    {
        Point headPoint = null;
        Point lastPoint = null;
        // Each chosen point is removed from this copy, so no point appears twice in the chain.
        List<Point> remainingPoints = new List<Point>(_pointCreator.Points);
        int randomConnectCount = RandomConnectsCount(remainingPoints.Count);
        for (int i = 0; i < randomConnectCount; i++)
        {
            int index = Random.Range(0, remainingPoints.Count);
            Point newPoint = remainingPoints[index];
            if (i == 0)
            {
                headPoint = newPoint;
                lastPoint = newPoint;
            }
            else
            {
                lastPoint.Connect(newPoint);
            }
            lastPoint = newPoint;
            remainingPoints.RemoveAt(index);
        }

        // Decided after the chain is built; a loop links the last chosen point back to the head.
        IsLooped = Random.Range(0, 2) == 1;
        if (IsLooped)
        {
            lastPoint.Connect(headPoint);
        }
    }

    private int RandomConnectsCount(int pointsCount)
    {
        List<int> variants = new List<int>(12);
        // Builds a weighted list of chain lengths that favours middle values. For 7 points,
        // rayCount is 2 and rayExtraCount is 1, giving 3 once, 4 twice, 5 three times, 6 twice and
        // 7 once. For 6 points, the list is 3, 4, 4, 5, 5, 6.
        int rayCount = (pointsCount - MinNumber + 1) / 2;
        int rayExtraCount = pointsCount % 2 == 0 ? 0 : 1;
        for (int i = 0; i < rayCount + rayExtraCount; i++)
            for (int j = 0; j <= i; j++)
            {
                variants.Add(i + MinNumber);
            }
        for (int i = rayCount; i > 0; i--)
            for (int j = i; j > 0; j--)
            {
                variants.Add(pointsCount + 1 - i);
            }
        return variants[Random.Range(0, variants.Count)];
    }

    private bool IsShapeSame(IList<int> otherShape)
    {
        // The shapes count as the same only when both sequences have equal length and equal values
        // at every index.
        var thisShape = _pointCreator.GetConnectionsSequence();

        if (thisShape.Count != otherShape.Count)
        {
            return false;
        }

        for (int i = 0; i < thisShape.Count; i++)
        {
            if (thisShape[i] != otherShape[i])
            {
                return false;
            }
        }

        return true;
    }

    private void Awake()
    {
        _pointCreator = GetComponent<IPointCreator>();        
    }
}
