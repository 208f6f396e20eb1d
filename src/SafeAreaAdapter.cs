/*
 * Stretches the attached RectTransform's anchors to a screen rectangle given in pixels, converting
 * it to 0–1 anchor space once in Awake. GetSafeArea returns the whole screen with no padding, so
 * the anchors end up at (0,0) and (1,1).
 */
using UnityEngine;
public class SafeAreaAdapter : MonoBehaviour
{
    RectTransform target;

    Rect lastSafeArea;

    public bool Simulate_Y;

    public static Rect GetSafeArea()
    {
        float padding_x = 0.0f;
        float padding_y = 0.0f;
        float width = Screen.width;
        float height = Screen.height;
        return new Rect(padding_x, padding_y, width, height);
    }

    void Awake()
    {
        target = GetComponent<RectTransform>();

        Rect safeArea = GetSafeArea();
        ApplySafeArea(safeArea);
    }

    void ApplySafeArea(Rect area)
    {
        var anchorMin = area.position;
        var anchorMax = area.position + area.size;
        // Dividing by the screen size maps pixels to anchor fractions; for example, x = 100 on a
        // 1000-pixel-wide screen becomes 0.1.
        anchorMin.x /= Screen.width;
        anchorMin.y /= Screen.height;
        anchorMax.x /= Screen.width;
        anchorMax.y /= Screen.height;

        target.anchorMin = anchorMin;
        target.anchorMax = anchorMax;

        lastSafeArea = area;
    }
}
