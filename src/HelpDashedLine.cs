/*
 * Shows a hint line through the given positions and animates its dashes by scrolling the
 * material's texture horizontally at _moveSpeed every frame. Hiding it deactivates the object and
 * empties the positions.
 */
using UnityEngine;

[RequireComponent(typeof(LineRenderer))]
public class HelpDashedLine : MonoBehaviour
{
    [SerializeField]
    private float _moveSpeed = 1;

    private LineRenderer _lineRenderer;
    private Renderer _renderer;

    public void ShowHelpLine(Vector3[] positions)
    {
        _lineRenderer.positionCount = positions.Length;
        _lineRenderer.SetPositions(positions);
        gameObject.SetActive(true);
    }

    public void HideHelpLine()
    {
        gameObject.SetActive(false);
        _lineRenderer.positionCount = 0;
    }

    private void Awake()
    {
        _lineRenderer = GetComponent<LineRenderer>();
        _renderer = GetComponent<Renderer>();
    }

    private void Update()
    {
        // Renderer.material gives this object its own material instance, so the offset does not
        // move other users of the shared material.
        _renderer.material.SetTextureOffset("_MainTex", new Vector2(Time.time * _moveSpeed, 0));
    }
}
