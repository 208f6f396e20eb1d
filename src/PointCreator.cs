/*
 * Builds a ring of point objects under this panel, raises PointsCreated, and answers queries about
 * the connections stored on each point. CreatePoints builds the new set before handing the
 * previous set to the virtual DestroyOldPoints, so a subclass can use both sets at once.
 */
using System;
using System.Linq;
using UnityEngine;

public class PointCreator : MonoBehaviour, IPointCreator {
    [SerializeField]
    private Point pointPrefab;

    [SerializeField]
    private int pointsCount = 4;
    [SerializeField]
    private float _radius = 2;

    private static readonly float Offset = Mathf.PI / 2;

    public event EventHandler<EventArgs> PointsCreated;
    public event EventHandler<EventArgs> ConnectionsCleared;

    public Point[] Points { get; private set; }
    public Point PointPrefab => this.pointPrefab;
    public float Radius => this._radius;

    public int PointsCount {
        get => this.pointsCount;
        set => this.pointsCount = value;
    }

    public void CreatePoints() {
        Point[] oldPoints = this.Points;

        this.Points = new Point[this.PointsCount];
        for (int i = 0; i < this.PointsCount; i++) {
            // The angle is offset by a quarter turn. With 4 points, i=0 gives π (left), i=1 gives
            // 1.5π (bottom), i=2 gives 2π (right) and i=3 gives 2.5π, so the last point sits at
            // the top.
            float angle = (2 * Mathf.PI / this.PointsCount * (i + 1)) + Offset;

            var position = new Vector2(Mathf.Cos(angle) * this.Radius, Mathf.Sin(angle) * this.Radius);
            this.Points[i] = Instantiate(this.pointPrefab, position, Quaternion.identity);
            // With worldPositionStays false, the position passed to Instantiate becomes the offset
            // from this panel.
            this.Points[i].transform.SetParent(this.transform, false);
            this.Points[i].SavePosition();
            this.Points[i].ID = i;
        }

        if (oldPoints != null) {
            // Skipped on the first call, when there is no previous set.
            this.DestroyOldPoints(oldPoints);
        }

        this.OnPointsCreated();
    }

    public void ClearConnections() {
        foreach (Point point in this.Points) {
            point.ClearConnections();
        }

        this.OnConnectionsCleared();
    }

    public int GetConnectionsCount() {
        int connectionsCount = 0;
        foreach (Point point in this.Points) {
            connectionsCount += point.ConnectedPoints.Count;
        }

        return connectionsCount;
    }

    public System.Collections.Generic.IList<int> GetConnectionsSequence() {
        var sequence = new System.Collections.Generic.List<int>(this.Points.Length * 2);
        for (int i = 0; i < this.Points.Length; i++) {
            // Each point's neighbour IDs, ascending, appended in point order.
            sequence.AddRange(this.Points[i].ConnectedPoints.OrderBy(p => p.ID).Select(p => p.ID));
        }

        return sequence;
    }

    protected void OnPointsCreated() => this.PointsCreated?.Invoke(this, EventArgs.Empty);
    protected void OnConnectionsCleared() => this.ConnectionsCleared?.Invoke(this, EventArgs.Empty);

    protected virtual void DestroyOldPoints(Point[] oldPoints) {
        foreach (Point point in oldPoints) {
            Destroy(point.gameObject);
        }
    }

    /// <summary>
    /// Overrides the serialized radius so points fit inside the panel: a height of 400 and a point
    /// width of 40 give 200 − 20 = 180.
    /// </summary>
    private void Awake() {
        float height = this.GetComponent<RectTransform>().rect.height;
        float pointSize = this.PointPrefab.GetComponent<RectTransform>().rect.width;
        this._radius = (height / 2) - (pointSize / 2);
    }
}
