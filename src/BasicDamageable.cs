/*
 * Applies damage by subtracting it from the sibling ILife component's CurrentLife, then raises
 * Damaged.
 */
using System;
using UnityEngine;

[RequireComponent(typeof(ILife))]
public class BasicDamageable : MonoBehaviour, IDamageable
{
    private ILife _life;

    public event EventHandler<EventArgs> Damaged;

    public void MakeDamage(float damage)
    {
        _life.CurrentLife -= damage;
        OnDamaged();
    }

    protected void OnDamaged()
    {
        if (Damaged == null)
            return;

        Damaged(this, EventArgs.Empty);
    }

    private void Awake()
    {
        // Until Awake caches the life component, _life is null and MakeDamage would fail.
        _life = GetComponent<ILife>();
    }
}
