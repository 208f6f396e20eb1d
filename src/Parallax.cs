/*
 * Scrolls its children as a looping strip. Update translates the whole object sideways while
 * moving is switched on. FixedUpdate moves any child that has passed fully left of the camera's
 * left edge to just past the rightmost child. Children sit in a queue sorted by right edge, so the
 * front child is the next to leave.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class Parallax : MonoBehaviour {
    [SerializeField]
    private float _speed = 1f;
    [SerializeField]
    private float _offset;
    [SerializeField]
    private float _firstOffset = 0f;

    private Queue<Renderer> _objects = new Queue<Renderer>();
    private float _leftBorderX;
    private bool _isMoving;

    private Renderer _lastObject;
    private float _distanceFromLastObjectToNext;

    public void StartMove() => this._isMoving = true;

    public void StopMove() => this._isMoving = false;

    private void Update() {
        if (!this._isMoving) {
            return;
        }

        this.transform.Translate(this._speed * Time.deltaTime, 0, 0);
    }

    private void FixedUpdate() {
        // Needs two children, since the loop peeks at the next one right after a dequeue.
        if (this._objects.Count < 2) {
            return;
        }

        while (this._objects.Peek().bounds.max.x < this._leftBorderX) {
            Renderer obj = this._objects.Dequeue();
            float lastObjectBorderX = this._lastObject.bounds.max.x;
            // The x is a center, half the width past the last right edge, plus _offset and the
            // saved gap. That gap is _firstOffset on the first move.
            Vector2 position = new Vector2(
                lastObjectBorderX + (obj.bounds.size.x / 2) + this._offset + this._distanceFromLastObjectToNext,
                obj.transform.position.y);

            // Read before obj moves, so it keeps obj's original gap to the next child for use when
            // that child is moved.
            this._distanceFromLastObjectToNext = this._objects.Peek().bounds.min.x - obj.bounds.max.x;
            obj.transform.position = position;
            this._objects.Enqueue(obj);
            this._lastObject = obj;
        }
    }

    private void Start()
    {
        var childRenderers = new List<Renderer>();

        for (int i = 0; i < this.transform.childCount; i++)
        {
            childRenderers.Add(this.transform.GetChild(i).GetComponent<Renderer>());
        }
        foreach (var obj in childRenderers.OrderBy(c => c.bounds.max.x))
        {
            this._objects.Enqueue(obj);
            this._lastObject = obj;
        }

        // Depth between this object and the camera, used to find the left edge once at that depth.
        float cameraDistance = (this.transform.position - Camera.main.transform.position).z;
        this._leftBorderX = Camera.main.ViewportToWorldPoint(new Vector3(0, 0, cameraDistance)).x;

        this._distanceFromLastObjectToNext = this._firstOffset;
    }
}
