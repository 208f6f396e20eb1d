/*
 * Holds a serialized list of Stat entries and returns those of one type. Each entry is a type, a
 * modifier kind and a value. GetStats is virtual so subclasses can add entries or cap them.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

[System.Serializable]
public class Stat
{
    public StatType StatType;
    public StatModType StatModType;
    public float Value;

    /// <summary>
    /// Multiplying makes a new Stat and leaves a untouched: a Value of 2.5 times 4 gives 10, with
    /// the same type and mod type.
    /// </summary>
    public static Stat operator *(Stat a, int b)
    {
        return new Stat { StatModType = a.StatModType, StatType = a.StatType, Value = a.Value * b };
    }
}

public class Stats : MonoBehaviour
{
    [SerializeField]
    private List<Stat> _stats;

    public List<Stat> AllStats
    {
        get
        {
            return _stats;
        }
    }

    public virtual Stat[] GetStats(StatType type)
    {
        return AllStats.Where(s => s.StatType == type).ToArray();
    }

    public void AddStat(Stat stat)
    {
        _stats.Add(stat);
    }
}
