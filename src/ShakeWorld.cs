/*
 * Shakes the object for _shakeDuration seconds by moving it on every frame to a random offset
 * around the local position captured in Awake, then snaps it back. Shake starts a coroutine that
 * sets the flag Update reads. OffShaking clears that flag and restores the position, either when
 * the coroutine ends or when StopShake is called.
 */
using System.Collections;
using UnityEngine;

public class ShakeWorld : MonoBehaviour
{
    [SerializeField]
    private float _shakeAmount = 0.3f;
    [SerializeField]
    private float _shakeDuration = 0.3f;

    private Vector3 originalPos;

    private bool _isShaking;
    /// <summary>
    /// Only the latest Shake's coroutine is kept, so StopShake stops that one.
    /// </summary>
    private Coroutine _shakeCoroutine;

    public void Shake()
    {
        _shakeCoroutine = StartCoroutine(StartShake());
    }

    public void StopShake()
    {
        StopCoroutine(_shakeCoroutine);
        OffShaking();
    }

    private IEnumerator StartShake()
    {
        _isShaking = true;

        yield return new WaitForSeconds(_shakeDuration);

        OffShaking();
    }

    private void OffShaking()
    {
        _isShaking = false;

        transform.localPosition = originalPos;
    }

    void Awake()
    {
        originalPos = transform.localPosition;
    }

    void Update()
    {
        if (_isShaking)
        {
            // Offset from the original position lies within a radius of _shakeAmount; z is dropped
            // by the Vector2 cast.
            transform.localPosition = (Vector2)(originalPos + Random.insideUnitSphere * _shakeAmount);
        }
    }
}
