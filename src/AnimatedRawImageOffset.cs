/*
 * Slides the RawImage's texture sideways by setting its UV rect's x offset from elapsed game time
 * each frame.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(RawImage))]
public class AnimatedRawImageOffset : MonoBehaviour
{
    RawImage _currentImage;
    Rect _currentRect;

    [SerializeField]
    float _scrollSpeed = 0.6f;

    void Awake()
    {
        _currentImage = GetComponent<RawImage>();
        _currentRect = _currentImage.uvRect;
    }

    void Update()
    {
        // Offset comes from total game time, not summed frame steps: at speed 0.6 after 10 s, x is
        // 6.
        float offset = Time.time * _scrollSpeed;

        _currentRect.x = offset;
        _currentImage.uvRect = _currentRect;
    }
}
