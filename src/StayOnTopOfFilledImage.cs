/*
 * Keeps this element at the top edge of a filled image's fill, lowered by a small offset, on every
 * frame.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(RectTransform))]
public class StayOnTopOfFilledImage : MonoBehaviour
{
    [SerializeField]
    private Image _filledImage;
    [SerializeField]
    private float _downOffset = 2f;
    private RectTransform _rectTransform;
    private float _height;

    void Awake()
    {
        _rectTransform = GetComponent<RectTransform>();
    }

    void Start()
    {
        _height = _filledImage.rectTransform.rect.height;
    }

    void Update()
    {
        // For example, height 200, fill 0.5 and offset 2 give y = 98. The height is read once in
        // Start, so later resizing of the image is not followed.
        float yPos = _height * _filledImage.fillAmount - _downOffset;
        _rectTransform.anchoredPosition = new Vector2(0, yPos);
    }
}
