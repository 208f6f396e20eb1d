/*
 * Makes the change between point sets an animation instead of an immediate swap. When points are
 * rebuilt, each old point slides to the position of the new point with the same index. The old
 * points are then destroyed and the new ones, hidden until then, are shown.
 */
using System.Collections;
using System.Linq;
using UnityEngine;

public class AnimatedPointCreator : PointCreator {
    [SerializeField]
    private float _creationTime = 1f;

    private RectTransform[] _oldPoints;

    protected override void DestroyOldPoints(Point[] oldPoints) {
        this._oldPoints = oldPoints.Select(p => p.GetComponent<RectTransform>()).ToArray();

        foreach (Point item in this.Points) {
            item.gameObject.SetActive(false);
        }

        this.StartCoroutine(this.MovePointsOverTime());
    }

    /// <summary>
    /// Runs for (int)(100 * _creationTime) steps, about 0.01 s apart. With 1 s that is 100 steps,
    /// and the fraction i/100 reaches 1 on the last step. Indexing assumes there are at least as
    /// many new points as old ones.
    /// </summary>
    private IEnumerator MovePointsOverTime() {
        int count = this._oldPoints.Length;

        var oldPositions = new Vector2[count];
        var newTransforms = new RectTransform[count];
        for (int i = 0; i < count; i++) {
            oldPositions[i] = this._oldPoints[i].anchoredPosition;
            newTransforms[i] = this.Points[i].GetComponent<RectTransform>();
        }

        int iterationsCount = (int)(100f * this._creationTime);
        for (int i = 1; i <= iterationsCount; i++) {
            for (int j = 0; j < count; j++) {
                Vector2 position = Vector2.Lerp(oldPositions[j], newTransforms[j].anchoredPosition, (float)i / iterationsCount);
                this._oldPoints[j].anchoredPosition = position;
            }

            yield return new WaitForSeconds(0.01f);
        }

        foreach (RectTransform point in this._oldPoints) {
            DestroyImmediate(point.gameObject);
        }

        foreach (Point point in this.Points) {
            point.gameObject.SetActive(true);
        }

        // The effect plays only after every point is active again.
        this.Points.Last().GetComponent<PointShowEffectWhenConnected>().ShowEffect(1f);
    }
}
