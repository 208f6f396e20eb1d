using UnityEngine;

/// <summary>
/// Класс отвечает за обычное движение пули.
/// </summary>
[RequireComponent(typeof(Bullet))]
public class BulletForwardMovement : MonoBehaviour, IPoolable
{
    // Ссылка на Rigidbody2D;
    private Rigidbody2D _rigidbody2D;
    // Ссылка на родительский класс Bullet;
    private Bullet _bullet;
    // Скорость движения метательных снарядов;
    private float _speed;

    public void Init()
    {
    }

    /// <summary>
    /// Обнуляет скорость, то есть превращате объект в не подвижный. Он уже будет подвижным, если на него будут действовать
    /// гравитация и тому подобное.
    /// </summary>
    public void Release()
    {
        // Only the velocity is reset; the speed from Configurate is kept for the next shot.
        _rigidbody2D.velocity = Vector2.zero;
    }

    public void Configurate(float speed)
    {
        _speed = speed;
    }

    private void Awake()
    {
        _rigidbody2D = GetComponent<Rigidbody2D>();
        _bullet = GetComponent<Bullet>();
        _bullet.Shot += BulletShot;
    }

    private void BulletShot(object sender, System.EventArgs e)
    {
        // The bullet always moves along positive x. Configurate must run before Shoot, or the
        // speed stays zero.
        _rigidbody2D.velocity = new Vector2(_speed, 0);
        // Всем врагам с BossFakeHP наносится фиктивный урон от пули.
        foreach (var go in GameObject.FindGameObjectsWithTag("Enemy"))
        {
            BossFakeHP bossFakeHP = go.GetComponent<BossFakeHP>();

            if (bossFakeHP != null)
                bossFakeHP.FakeDamage(_bullet.Damage);
        }
    }
}
