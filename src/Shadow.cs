/*
 * Keeps the object at the y of the object tagged EnemySpawnPosition and leaves x unchanged. If
 * there is no such object, or once it is destroyed, the component disables itself.
 */
using UnityEngine;

public class Shadow : MonoBehaviour
{
    private Transform _enemySpawn;

    private void Start()
    {
        _enemySpawn = GameObject.FindGameObjectWithTag("EnemySpawnPosition")?.transform;
    }

    private void Update()
    {
        if (_enemySpawn == null)
        {
            enabled = false;
            return;
        }

        // Building a Vector2 sets z to zero.
        transform.position = new Vector2(transform.position.x, _enemySpawn.position.y);
    }
}
