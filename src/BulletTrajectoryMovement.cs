using UnityEngine;

/// <summary>
/// Класс, который просчитывает траекторию пули.
/// </summary>
public class BulletTrajectoryMovement : MonoBehaviour
{
    // Кривая, которая вычисляет параболу пули.
    [SerializeField] private AnimationCurve _bulletTrajectoryCurve;
    // Ссылка на цель.
    private Transform _target;
    //Запуск пули.
    private float _startTime;
    // Начальная позиция.
    private Vector2 _startPos;
    // Время, которое требуется для достижения цели.
    private float _timeToFly;
    // Ссылка на пулю.
    private Bullet _bullet;

    public void Configurate(float timeToFly, Transform target)
    {
        _timeToFly = timeToFly;
        _target = target;
    }

    private void BulletShot(object sender, System.EventArgs e)
    {
        // Start time and position are captured on Shoot, so the flight is measured from the shot
        // and not from the spawn.
        _startTime = Time.time;
        _startPos = transform.position;
    }

    private void Awake()
    {
        _bullet = GetComponent<Bullet>();
        _bullet.Shot += BulletShot;
    }

    /// <summary>
    /// timePassed is 0 at launch and 1 after _timeToFly seconds. For example, 0.5 s into a 2 s
    /// flight gives 0.25.
    /// </summary>
    private void FixedUpdate()
    {
        if (!_bullet.IsShot)
            return;

        // Доля пройденного времени полёта.
        float timePassed = (Time.time - _startTime) / _timeToFly;

        // По горизонтали и вертикали пуля движется от начальной позиции к цели,
        // по вертикали добавляется смещение по кривой траектории.
        float x = Mathf.Lerp(_startPos.x, _target.position.x, timePassed);
        // Lerp clamps to 0..1, so after the flight time x and y stay on the target. The target
        // position is read each step, so a moving target is followed.
        float y = Mathf.Lerp(_startPos.y, _target.position.y, timePassed) +
            _bulletTrajectoryCurve.Evaluate(timePassed);

        // Перемещение пули.
        transform.position = new Vector2(x, y);
    }
}
