/*
 * Drives the hero's Animator from game events. Start subscribes handlers: level stage events
 * toggle IsMoving, action panel sign, block and charge events fire Attack, and the parent's death
 * fires Die. Awake caches the Animator first, so every handler can use it.
 */
using System;
using UnityEngine;
/// <summary>
/// Отвечает за анимацию героя.
/// </summary>
[RequireComponent(typeof(Animator))]
public class HeroAnimator : MonoBehaviour
{
    // Ссылка на аниматор;
    private Animator _animator;

    [SerializeField] private GameObject _resurrectEffectPrefab;

    public void Ressurect()
    {
        _animator.Play("Resurrect");
        // The effect takes the prefab's own rotation, not the hero's.
        Instantiate(_resurrectEffectPrefab, gameObject.transform.position, _resurrectEffectPrefab.transform.rotation);
    }

    private void Awake()
    {
        _animator = GetComponent<Animator>();
    }

    private void Start()
    {
        // Подписываемся на события уровня.
        Level.Instance.StageFinished += StartWalking;
        // The hero walks between stages: a finished stage sets IsMoving true, and a started one
        // sets it false.
        Level.Instance.StageStarted += StopWalking;

        var actionsPanel = FindObjectOfType<ActionPanel>();
        actionsPanel.SignFinished += DoAttack;
        actionsPanel.BlockFinished += DoAttack;

        var actionCharge = actionsPanel.gameObject.GetComponentInChildren<ActionCharge>();
        actionCharge.ChargeActivated += DoAttack;

        // GetComponentInParent also checks this object before its parents.
        var hero = GetComponentInParent<IDying>();
        hero.Died += HeroDied;
    }

    private void HeroDied(object sender, EventArgs e)
    {
        _animator.SetTrigger("Die");
    }

    private void DoAttack(object sender, EventArgs e)
    {
        _animator.SetTrigger("Attack");
    }

    private void StopWalking(object sender, EventArgs e)
    {
        _animator.SetBool("IsMoving", false);
    }

    private void StartWalking(object sender, EventArgs e)
    {
        _animator.SetBool("IsMoving", true);
    }
}
