/*
 * Builds a polyline as a Mesh. Each segment between consecutive points is a strip of
 * _segmentsCount quads, with a half-width that is either constant or scaled by _curve along the
 * segment. AddNewPointToEnd appends a point together with its vertex, colour and triangle slots.
 * SetLastPointPosition moves the last point, recomputes only the final segment's vertices and
 * uploads the cached arrays. Clear empties everything and can keep one start point. Vertices are
 * placed relative to the RectTransform position captured in Start.
 */
using System.Collections.Generic;
using UnityEngine;

public class OwnLineRenderer : MonoBehaviour
{    
    [SerializeField]
    private MeshFilter _meshFilter;
    [SerializeField]    
    private float _lineWidth = 0.15f;
    [SerializeField]
    private string _sortingLayer = "UI";
    [SerializeField]
    private Color _color;              
    [SerializeField]
    private int _segmentsCount = 64;
    [SerializeField]
    private int _sortingOrder;
    [SerializeField]
    private bool _withStartPoint;    
    [SerializeField]
    private bool _widthWithCurve;
    [SerializeField]
    private AnimationCurve _curve;

    private List<Vector2> _points = new List<Vector2>();
    private List<Vector3> _vertices = new List<Vector3>();
    private List<int> _triangles = new List<int>();
    private List<Color> _colors = new List<Color>();    
    private MeshRenderer _meshRenderer;
    /// <summary>
    /// Rebuilt only in AddNewPointToEnd, so the frequent SetLastPointPosition calls do not
    /// reallocate triangles and colours.
    /// </summary>
    private int[] _cacheTriangles;
    private Color[] _cacheColors;
    private Vector2 _center;
    private float _halfLineWidth;

    public void SetLastPointPosition(Vector2 pos)
    {
        int lastPointIndex = _points.Count - 1;
        _points[lastPointIndex] = pos;

        // With a single point there is no segment to build, so only the point is stored.
        if (_points.Count > 1)
        {
            Vector2 prevPos = _points[lastPointIndex - 1] - _center;
            Vector2 lastPos = _points[lastPointIndex] - _center;
            Vector2 direction = lastPos - prevPos;
            // The segment direction rotated by -90 degrees; if the two points coincide, normalized
            // yields zero and the strip collapses.
            Vector2 normal = new Vector2(direction.y, -direction.x).normalized;            

            int verticesCount = _segmentsCount * 2;
            // Steps i by 2 from 0 to verticesCount inclusive, giving _segmentsCount+1
            // cross-sections with fi running from 0 to 1. With 64 segments that is 65
            // cross-sections.
            for (int i = 0; i <= verticesCount; i += 2)
            {
                float fi = (float)i / verticesCount;
                float width = _widthWithCurve ? _halfLineWidth * _curve.Evaluate(fi) : _halfLineWidth;
                Vector2 point = Vector2.Lerp(prevPos, lastPos, fi);
                // Writes the last block of 2*_segmentsCount+2 vertices. With 64 segments, i=0 hits
                // Count-129 and Count-130, and i=128 hits Count-1 and Count-2.
                _vertices[_vertices.Count - verticesCount + i - 1] = point + normal * width;
                _vertices[_vertices.Count - verticesCount + i - 2] = point + normal * -width;
            }

            // Vertices are set before triangles because the triangle indices point into the new
            // vertex array.
            _meshFilter.mesh.vertices = _vertices.ToArray();
            _meshFilter.mesh.triangles = _cacheTriangles;
            _meshFilter.mesh.colors = _cacheColors;
        }
    }

    public void AddNewPointToEnd()
    {
        _points.Add(Vector2.zero);
        for (int i = 0; i < _segmentsCount * 2 + 2; i++)
        {
            _vertices.Add(Vector3.zero);
            _colors.Add(_color);
        }

        int[] triangles = new int[_segmentsCount * 6];
        // Points just past the new vertex block's first cross-section. Each step joins one
        // cross-section's two vertices with the next through two triangles, and then advances by
        // 2. The first quad uses block offsets 0 to 3, and the last uses Count-4 to Count-1.
        int lastIndex = _vertices.Count - _segmentsCount * 2 + 2;
        for (int i = 0; i < _segmentsCount * 6; i += 6)
        {
            triangles[i] = lastIndex - 1;
            triangles[i + 1] = lastIndex - 3;
            triangles[i + 2] = lastIndex - 2;
            triangles[i + 3] = lastIndex - 3;
            triangles[i + 4] = lastIndex - 4;
            triangles[i + 5] = lastIndex - 2;
            lastIndex += 2;
        }

        _triangles.AddRange(triangles);
        _cacheTriangles = _triangles.ToArray();
        _cacheColors = _colors.ToArray();
    }

    public void Clear()
    {
        _points.Clear();
        _vertices.Clear();
        _triangles.Clear();
        _colors.Clear();

        _cacheTriangles = null;
        _cacheColors = null;
        // Triangles are cleared before vertices so the mesh never holds indices past its vertex
        // count.
        _meshFilter.mesh.triangles = null;
        _meshFilter.mesh.vertices = null;

        if (_withStartPoint)
        {
            // Leaves one point slot, so the first AddNewPointToEnd forms a segment from it.
            // Without it, the caller must add a point before calling SetLastPointPosition, which
            // indexes the last point.
            _points.Add(Vector2.zero);            
        }
    }

    private void Awake()
    {
        // Each renderer gets its own mesh to rebuild.
        _meshFilter.mesh = new Mesh();
        _meshRenderer = _meshFilter.GetComponent<MeshRenderer>();
        _meshRenderer.sortingLayerName = _sortingLayer;
        _meshRenderer.sortingOrder = _sortingOrder;
    }

    private void Start()
    {
        _center = GetComponent<RectTransform>().position;
        _halfLineWidth = _lineWidth / 2;      
    }
}
