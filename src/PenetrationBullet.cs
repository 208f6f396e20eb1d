using UnityEngine;

/// <summary>
/// Пуля-наследник класса Bullet, которая не уничтожается при
/// попадании в цель.
/// </summary>
public class PenetrationBullet : Bullet
{
    /// <summary>
    /// Unlike the base class, this never calls DestroyBullet, so one bullet can hit every target it
    /// passes.
    /// </summary>
    protected override void OnTriggerEnter2D(Collider2D collision)
    {
        // Если пуля попала не в цель, выходим.
        if (!IsTarget(collision.tag))
            return;

        // Наносим урон
        collision.gameObject.GetComponent<IDamageable>().MakeDamage(Damage);
        // Создаём эффект попадания.
        CreateContactEffect();
    }
}
