/*
 * Makes enemies fire on a timer. A coroutine started in Start waits a random delay derived from
 * the stage's attack-rate stats. If CanAttacking is set, it picks a random Enemy-tagged object
 * that has a RangeAttack, fires it, and raises RangeAttackCreated with the returned bullet.
 */
using System;
using System.Collections;
using System.Linq;
using UnityEngine;

public class EnemyRangeAttackManager : MonoBehaviour
{
    private StatsManager _statsManager;

    public event EventHandler<BulletArgs> RangeAttackCreated;

    public bool CanAttacking { get; set; } = true;

    public Bullet CreateAttack()
    {
        // Scans the scene on every call, dropping tagged enemies that lack a RangeAttack.
        var rangedEnemies = GameObject.FindGameObjectsWithTag("Enemy").Select(e => e.GetComponent<RangeAttack>()).
            Where(e => e != null).ToArray();
        // With no ranged enemy, no event is raised and null is returned.
        if (rangedEnemies.Length == 0)
            return null;

        var rangeEnemy = rangedEnemies[UnityEngine.Random.Range(0, rangedEnemies.Length)];
        var bullet = rangeEnemy.GetComponent<RangeAttack>().Attack();
        OnRangeAttackCreated(bullet);

        return bullet;
    }

    protected void OnRangeAttackCreated(Bullet bullet)
    {
        if (RangeAttackCreated == null)
            return;

        var e = new BulletArgs { Bullet = bullet };
        RangeAttackCreated(this, e);
    }

    private IEnumerator DoAttacking()
    {
        while (true)
        {
            var minRangeAttackPerSecond = _statsManager.GetStat(StatType.MinRangeAttackPerSecond, Level.Instance.StageManager.StageStats);
            var maxRangeAttackPerSecond = _statsManager.GetStat(StatType.MaxRangeAttackPerSecond, Level.Instance.StageManager.StageStats);
            // Rates become periods: with min 0.5 and max 2 attacks per second, the delay falls
            // between 2 and 0.5 seconds.
            var delay = UnityEngine.Random.Range(1f / minRangeAttackPerSecond, 1f / maxRangeAttackPerSecond);

            yield return new WaitForSeconds(delay);

            // Clearing CanAttacking only skips shots; the loop keeps running and rereads the stats
            // every cycle.
            if (CanAttacking)
            {
                CreateAttack();
            }
        }
    }

    private void Awake()
    {
        _statsManager = GetComponent<StatsManager>();
    }

    private void Start()
    {
        StartCoroutine(DoAttacking());
    }
}
