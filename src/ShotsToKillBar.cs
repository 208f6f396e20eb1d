/*
 * Shows how many hero hits the current boss still needs, as a row of up to ten markers that turn
 * to the finished colour as hits land. At each stage start it recomputes the count from the boss's
 * fake life and the hero's regular-spell damage. After each finished sign or activated charge, it
 * recolours markers for the hits already dealt. Both updates wait until the end of the frame
 * before reading the boss, so changes made to it earlier in that frame are seen. The stage update
 * stores _attacksCount and _heroDamage as the baseline that later updates compare against.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ShotsToKillBar : MonoBehaviour
{
    [SerializeField]
    private Image _attackImagePrefab;
    [SerializeField]
    private Color _finishedAttackColor;
    [SerializeField]
    private Color _futureAttackColor;

    private ActionPanel _actionPanel;
    private ActionCharge _actionCharge;
    private Image[] _attackImages;

    private float _heroDamage;
    private StatsManager _heroStatsManager;
    private BossFakeHP _bossHp;
    private int _attacksCount;

    /// <summary>
    /// The fixed number of marker images, created once; larger hit counts are capped at this value.
    /// </summary>
    private int _maxAttackCount = 10;

    private void Start()
    {
        _heroStatsManager = GameObject.FindGameObjectWithTag("Player").GetComponentInChildren<StatsManager>();
        _actionPanel = FindObjectOfType<ActionPanel>();
        // ActionCharge is looked up among the action panel's children, so both update events come
        // from the same panel.
        _actionCharge = _actionPanel.gameObject.GetComponentInChildren<ActionCharge>();

        Level.Instance.StageStarted += OnStageStarted;
        _actionPanel.SignFinished += OnUpdateAttacks;
        _actionCharge.ChargeActivated += OnUpdateAttacks;

        CreateAttackImages();
        UpdateStage();
    }

    private void CreateAttackImages()
    {
        _attackImages = new Image[_maxAttackCount];
        for (int i = 0; i < _maxAttackCount; i++)
        {
            _attackImages[i] = Instantiate(_attackImagePrefab, transform);
            _attackImages[i].gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Shows the first attacksCount markers in the future colour and hides the rest; for example, 3
    /// shows three of the ten.
    /// </summary>
    private void ResetAttacks(int attacksCount)
    {
        foreach (var image in _attackImages)
        {
            image.color = _futureAttackColor;

            if (attacksCount > 0)
            {
                attacksCount--;
                image.gameObject.SetActive(true);
            }
            else
            {
                image.gameObject.SetActive(false);
            }
        }
    }

    private void OnStageStarted(object sender, EventArgs e)
    {
        UpdateStage();
    }

    private void UpdateStage()
    {
        StartCoroutine(UpdateStageAfterDelay());
    }

    private IEnumerator UpdateStageAfterDelay()
    {
        yield return new WaitForEndOfFrame();

        _bossHp = Level.Instance.StageManager.BossInstance.GetComponent<BossFakeHP>();
        // Damage is the hero's Damage stat evaluated against the regular spell's stats.
        _heroDamage = _heroStatsManager.GetStat(StatType.Damage, _heroStatsManager.GetComponent<Hero>().RegularSpell.SpellStats);
        // Hits needed = ceil(life / damage), e.g. life 25, damage 10 gives 3; at most one marker
        // each.
        _attacksCount = Mathf.Min(Mathf.CeilToInt(_bossHp.CurrentFakeLife / _heroDamage), _maxAttackCount);

        ResetAttacks(_attacksCount);
    }

    private void OnUpdateAttacks(object sender, EventArgs e)
    {
        StartCoroutine(UpdateAttacksAfterDelay());
    }

    private IEnumerator UpdateAttacksAfterDelay()
    {
        yield return new WaitForEndOfFrame();

        // Finished hits are the baseline minus the hits still needed. For example, a baseline of
        // 3, remaining life 15 and damage 10 need 2 more hits, so 1 marker turns finished. A
        // negative result runs no iterations.
        int finishedAttacks = _attacksCount - Mathf.Clamp(Mathf.CeilToInt(_bossHp.CurrentFakeLife / _heroDamage), 0, _maxAttackCount);

        // Markers are coloured from the left and are not reset here, so finished ones stay
        // finished until the next stage start.
        for (int i = 0; i < finishedAttacks; i++)
        {
            _attackImages[i].gameObject.SetActive(true);
            _attackImages[i].color = _finishedAttackColor;
        }
    }
}
