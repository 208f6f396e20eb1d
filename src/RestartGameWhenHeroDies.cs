/*
 * When the hero dies, this clears the boss's minions, pauses ranged enemy attacks, and then either
 * resurrects the hero once or shows the end-game screen. The chance of resurrection comes from the
 * hero's resurrect stat. A resurrection waits half a second, then refills the hero's life and
 * lifebar. It then waits for the action panel's next SignFinished before minions spawn again and,
 * outside tutorials, ranged attacks resume.
 */
using UnityEngine;
using System;
using System.Collections;

[RequireComponent(typeof(IDying))]
public class RestartGameWhenHeroDies : MonoBehaviour
{
    private IDying _dying;
    private RestartScreen _restartScreen;
    /// <summary>
    /// Limits resurrection to one per lifetime of this component.
    /// </summary>
    private bool _isResurrectedOnce;
    private ActionPanel _actionPanel;

    private void Awake()
    {
        _dying = GetComponent<IDying>();
        _dying.Died += RestartGameWhenHeroDies_Died;
    }

    void RestartGameWhenHeroDies_Died(object sender, EventArgs e)
    {
        ClearMinions();
        var hero = GameObject.FindGameObjectWithTag("Player");
        var heroResurrectChance = hero.GetComponent<StatsManager>().GetStat(StatType.ChanceForResurrect);

        // The draw is uniform between 0 and 1, so a stat of 0.25 resurrects about one death in
        // four, and a stat of 0 or less never does.
        if (!_isResurrectedOnce && UnityEngine.Random.Range(0f, 1f) < heroResurrectChance)
        {
            _isResurrectedOnce = true;
            StartCoroutine(ResurrectHero());
            return;
        }

        EndGameScreenManager.Instance.ShowEndGameScreen();
    }

    private IEnumerator ResurrectHero()
    {
        yield return new WaitForSeconds(0.5f);
        ContinueGame();
    }

    private void ClearMinions()
    {
        var spawner = Level.Instance.StageManager.BossInstance.GetComponent<MinionsSpawner>();
        spawner.StopSpawn();
        spawner.DestroyAllSpawnedMinions();

        var enemyRangeAttack = FindObjectOfType<EnemyRangeAttackManager>();
        if (enemyRangeAttack != null && enemyRangeAttack.CanAttacking)
        {
            enemyRangeAttack.CanAttacking = false;
        }
    }

    private void ContinueGame()
    {
        var hero = GameObject.FindGameObjectWithTag("Player");

        var life = hero.GetComponent<ILife>();
        // Adds the full Life value onto the current life; for example, Life 100 at current life 0
        // gives 100.
        life.CurrentLife += life.Life;

        hero.GetComponent<LifebarUser>().CreateLifebarManualy();
        hero.GetComponentInChildren<HeroAnimator>().Ressurect();

        _actionPanel = FindObjectOfType<ActionPanel>();
        // The handler unsubscribes itself, so each resurrection reacts to exactly one finished
        // sign.
        _actionPanel.SignFinished += ActionPanelSignFinished;
    }

    private void ActionPanelSignFinished(object sender, EventArgs e)
    {
        _actionPanel.SignFinished -= ActionPanelSignFinished;

        var blockTutorial = FindObjectOfType<BlockTutorial>();
        var tutorial = FindObjectOfType<Tutorial>();
        // Ranged attacks resume only when neither kind of tutorial is present in the scene.
        if (blockTutorial == null && tutorial == null)
        {
            var enemyRangeAttack = FindObjectOfType<EnemyRangeAttackManager>();
            if (enemyRangeAttack != null)
            {
                enemyRangeAttack.CanAttacking = true;
            }
        }

        var spawner = Level.Instance.StageManager.BossInstance.GetComponent<MinionsSpawner>();
        spawner.StartSpawn();
    }
}
