/*
 * After a delay, steers the particles of its system toward a target. Each frame every live
 * particle gets a fixed-speed velocity straight at the target, and any particle within 0.1 units
 * of it is ended.
 */
using UnityEngine;

[RequireComponent(typeof(ParticleSystem))]
public class MoveGoldParticles : MonoBehaviour
{
    [SerializeField]
    private float _delay = 0.3f;
    [SerializeField]
    private float _speed = 5f;
    [SerializeField]
    private bool _isTargetWorld = true;
    [SerializeField]
    private Transform _target;

    private ParticleSystem _system;
    /// <summary>
    /// The buffer is static, so every instance shares it and at most 150 particles are steered per
    /// frame.
    /// </summary>
    private static ParticleSystem.Particle[] _particles = new ParticleSystem.Particle[150];
    private float _startTime;

    private Vector3 _targetPos;

    private void Start()
    {
        _system = GetComponent<ParticleSystem>();
        _startTime = Time.time;
        if (_isTargetWorld)
        {
            Vector3[] corners = new Vector3[4];
            _target.GetComponent<RectTransform>().GetWorldCorners(corners);
            // GetWorldCorners fills bottom-left, top-left, top-right, bottom-right, so X averages
            // the top corners and Y the left ones, giving the rect's center.
            float centerX = (corners[1].x + corners[2].x) / 2f;
            float centerY = (corners[0].y + corners[1].y) / 2f;
            _targetPos = new Vector2(centerX, centerY);
        }
        else
        {
            // Otherwise the target's position is read as screen coordinates and converted to world
            // space with the main camera.
            _targetPos = Camera.main.ScreenToWorldPoint(_target.position);
        }
    }
    
    private void Update()
    {
        if (!_system.isPlaying)
        {
            // Resetting the start while stopped makes the delay count from when playback begins.
            _startTime = Time.time;
            return;
        }

        if (Time.time < _startTime + _delay)
        {
            return;
        }

        int count = _system.GetParticles(_particles);

        for (int i = 0; i < count; i++)
        {
            _particles[i].velocity = (_targetPos - _particles[i].position).normalized * _speed;

            if ((_particles[i].position - _targetPos).magnitude < 0.1f)
            {
                _particles[i].remainingLifetime = 0;
            }
        }

        _system.SetParticles(_particles, count);
    }
}
