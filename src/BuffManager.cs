using System;
using System.Collections.Generic;
using UnityEngine;
/// <summary>
/// Класс, отвечающий за добавление и удаление бафов, включает событие изменения списка бафов
/// </summary>
public class BuffManager : MonoBehaviour, IPoolable
{
    // Баффы, которые находятся на юните.
    public List<Buff> Buffs { get; private set; } = new List<Buff>();

    // Событие для UI-элемента, чтобы показывать актуальные бафы.
    public event EventHandler<EventArgs> BuffsChanged;

    // Добавление бафа
    public void AddBuff(Buff buff)
    {
        Buffs.Add(buff); // Добавление в коллекцию.
        buff.SetBuffManager(this); // Кешированная ссылка на BuffManager
        // With worldPositionStays false, the buff keeps its local transform and sits relative to
        // the unit.
        buff.transform.SetParent(transform, false); // Бафф, теперь, дочерний объект юнита
        // Activation comes after the manager reference and parent are set, so buffs can rely on
        // both inside Activate.
        buff.Activate(); // Активация бафа
        OnBuffsChanged(); // Событие для UI-элемента
    }
    // Удаление бафа
    public void RemoveBuff(Buff buff)
    {
        // This only takes the buff off the list; destroying its object is up to the caller.
        Buffs.Remove(buff);
        OnBuffsChanged();
    }

    public void Init()
    {
    }

    public void Release()
    {
        // On pool release, every buff object is destroyed, the list is emptied and one change
        // event is raised.
        foreach (var buff in Buffs)
        {
            Destroy(buff.gameObject);
        }
        Buffs.Clear();
        OnBuffsChanged();
    }

    protected void OnBuffsChanged()
    {
        if (BuffsChanged == null)
            return;

        BuffsChanged(this, EventArgs.Empty);
    }
}
