using UnityEngine;

/// <summary>
/// Данный класс отвечает за уничтожение вражеских пуль, попавших в его триггер.
/// </summary>
public class EnemyBulletDestroyer : MonoBehaviour
{
    // Эффект попадания пули, если он задан.
    [SerializeField] private GameObject _contactEffect;

    /// <summary>
    /// A collider tagged EnemyBullet must carry an IDying. The contact effect is optional and is
    /// taken from the pool at the bullet's position.
    /// </summary>
    private void OnTriggerEnter2D(Collider2D collision)
    {
        // Если текущий объект - пуля противника.
        if(collision.tag == "EnemyBullet")
        {
            // И был задан эффект попадания.
            if(_contactEffect != null)
            {
                // То создадим объект с необходимым эффектом попадания.
                PoolManager.Instance.GetPool(_contactEffect).InstantiateFromPool(collision.transform.position, Quaternion.identity);
            }
            // Запускаем событие смерти.
            collision.GetComponent<IDying>().Die();
        }
    }
}
