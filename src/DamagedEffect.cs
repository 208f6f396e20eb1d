/*
 * Replays a blink animation on this panel each time the Player-tagged object's IDamageable raises
 * Damaged.
 */
using System;
using UnityEngine;

[RequireComponent(typeof(Animator))]
public class DamagedEffect : MonoBehaviour
{
    Animator _damagedEffectPanelAnimator;
    IDamageable _damageable;
    [SerializeField]
    string _animationName = "DamagedEffectBlink";

    private void Start()
    {
        _damageable = GameObject.FindGameObjectWithTag("Player").GetComponent<IDamageable>();
        _damageable.Damaged += HeroDamaged;
        _damagedEffectPanelAnimator = GetComponent<Animator>();

        // Starting at normalized time 1 puts the blink on its last frame, so nothing blinks until
        // the first hit. HeroDamaged then restarts it from 0.
        _damagedEffectPanelAnimator.Play(_animationName, 0, 1);
    }
    private void HeroDamaged(object sender, EventArgs e)
    {
        _damagedEffectPanelAnimator.Play(_animationName, 0, 0);
    }
}
