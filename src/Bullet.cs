using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Класс обрабатывает свойства и методы пули.
/// Отвечает за выстрел и попадания в цель. В зависимости от желательности цели нанесение урона.
/// </summary>
[RequireComponent(typeof(Collider2D), typeof(IDying))]
public class Bullet : MonoBehaviour, IPoolable
{
    // Урон, который нанесёт пуля;
    public float Damage { get; private set; }
    // Свойство показывает статус выстрела;
    public bool IsShot { get; private set; }
    // Акутальные теги, с которыми взаимодействует пуля;
    [SerializeField] private List<string> _targetTags;
    // Необходимо для того, чтобы пуля могла уничтожаться в методе DestroyBullet();
    private IDying _dying;
    // Префаб эффекта взаимодействия пули и цели;
    [SerializeField] private GameObject contactEffect;

    // Событие, чтобы предоставит возможность классам, которым интересен данный текущий класс,
    // правильно обрабтывать событие и свойства.
    public event EventHandler<EventArgs> Shot;

    /// <summary>
    /// Метод, который заводит логику об выстреле.(Выставляет статус о выстреле, назначает урон
    /// и выстреливается событие выстрела).
    /// </summary>
    public virtual void Shoot(float damage)
    {
        // IsShot is set and Damage assigned before the Shot event, so movement handlers already
        // see the bullet as fired.
        IsShot = true;
        Damage = damage;
        OnShot();
    }

    /// <summary>
    /// Инициализация пули, необходима для pooling. Может быть переопределен в производных классах.
    /// </summary>
    public virtual void Init()
    {
    }

    /// <summary>
    /// Освобождение пули. Может быть переопределен в производных классах.
    /// </summary>
    public virtual void Release()
    {
        // Clearing IsShot stops trajectory movement until the next Shoot.
        IsShot = false;
    }

    // Связываем дополнительные компоненты
    protected virtual void Awake()
    {
        _dying = GetComponent<IDying>();
    }

    // Может быть переопределен в производных классах.
    protected virtual void Start()
    {

    }

    // Вызывается в одинаковый промежуток времени. Используется для работы с физикой. Может быть переопределен в производных классах.
    protected virtual void FixedUpdate()
    {

    }

    /// <summary>
    /// Any collider with a listed tag must carry an IDamageable on the same object. The damage
    /// dealt is the value from the last Shoot.
    /// </summary>
    protected virtual void OnTriggerEnter2D(Collider2D collision)
    {
        // Если взамодействие пули с текущим объектом не правильно, то выйдем из метода.
        if (!IsTarget(collision.tag))
            return;

        // Далее взаимодействие верное. Поэтому убираем у текущего взаимодействующего объекта жизнь.
        collision.gameObject.GetComponent<IDamageable>().MakeDamage(Damage);
        // Создем эффекты взаимодействия пули с целью.
        CreateContactEffect();
        // Уничтожаем пулю.
        DestroyBullet();
    }

    // Вызывает событие смерти у пули.
    protected virtual void DestroyBullet()
    {
        // Removal goes through IDying and not Destroy, so the death handling on this object
        // decides what happens to the bullet.
        _dying.Die();
    }

    // Возвращает правильное взаимодействие.
    protected bool IsTarget(string tag)
    {
        // The tag must match an entry in the serialized list exactly, including case.
        return _targetTags.Contains(tag);
    }

    // Создает эффект взаимодействия пули с целью.
    protected void CreateContactEffect()
    {
        // The effect is taken from the pool for the prefab, at the bullet's position with no
        // rotation.
        PoolManager.Instance.GetPool(contactEffect).InstantiateFromPool(gameObject.transform.position, Quaternion.identity);
    }

    // Вызывает событие выстрела.
    protected void OnShot()
    {
        if (Shot == null)
            return;

        Shot(this, EventArgs.Empty);
    }
}
