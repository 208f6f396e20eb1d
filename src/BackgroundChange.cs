/*
 * Fades a canvas overlay in, swaps the active environment and its background gradient while the
 * scene is covered, then fades the overlay out, cycling through the environments in list order.
 */
using System.Collections;
using System.Collections.Generic;
using CALRIRO;
using UnityEngine;
using UnityEngine.UI;

public class BackgroundChange : MonoBehaviour
{
    [SerializeField] GradientBackground _gradientBackground;
    [SerializeField] List<GameObject> _environments;
    [SerializeField] List<Gradient> _gradients;
    [SerializeField] CanvasGroup _canvasGroup;

    /// <summary>
    /// Shared index into _environments and _gradients, so entry i of each belongs together; it
    /// wraps to 0 after the last.
    /// </summary>
    int _selected;
    public bool IsChangeDone { get; private set; }

    public ParallaxManager ParallaxManager
    {
        get { return _environments[_selected].GetComponentInChildren<ParallaxManager>(); }
    }

    public IEnumerator Change()
    {
        IsChangeDone = false;
        // Fade-in of six steps 0.05 s apart, alpha 0, 0.2, … 1.0.
        for (int i = 0; i <= 100; i += 20)
        {
            yield return new WaitForSeconds(0.05f);
            _canvasGroup.alpha = i / 100f;
        }

        yield return new WaitForSeconds(0.2f);
        _environments[_selected].SetActive(false);
        _selected++;
        if (_selected >= _environments.Count)
        {
            _selected = 0;
        }

        _gradientBackground.Gradient = _gradients[_selected];
        _gradientBackground.SetDirty();
        _environments[_selected].SetActive(true);

        // Set before the fade-out, so a waiting caller can continue once the swap is made.
        IsChangeDone = true;
        for (int i = 90; i >= 0; i -= 10)
        {
            yield return new WaitForSeconds(0.05f);
            _canvasGroup.alpha = i / 100f;
        }
    }
}
