/*
 * Abstract death component: subclasses implement Die and call OnDied to notify any Died
 * subscribers.
 */
using System;
using UnityEngine;

public abstract class BaseDying : MonoBehaviour, IDying
{
    public event EventHandler<EventArgs> Died;

    public abstract void Die();

    protected void OnDied()
    {
        if (Died == null)
            return;

        Died(this, EventArgs.Empty);
    }
}
