/*
 * Each time the object is enabled, passes _timeScale (0.3 by default) and _duration to
 * TimeScaleManager.
 */
using UnityEngine;

public class ScaleTimeOnAwake : MonoBehaviour
{
    [SerializeField]
    private float _timeScale = .3f;
    [SerializeField]
    private float _duration = 1f;

    private void OnEnable()
    {
        TimeScaleManager.Instance.SetTimeScale(_timeScale, _duration);
    }
}
