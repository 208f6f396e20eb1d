/*
 * Adds level-scaled stats on top of the base Stats list. GetStats returns the base entries of the
 * asked type, followed by each matching level entry multiplied by Level.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class LevelStats : Stats
{
    [Header("All stats here will be multiplied by level")]
    [SerializeField]
    private int _level;

    [SerializeField]
    private List<Stat> _levelStats;

    public int Level
    {
        get
        {
            return _level;
        }
        set
        {
            _level = value;
        }
    }

    public List<Stat> AllLevelStats
    {
        get
        {
            return _levelStats;
        }
    }

    public override Stat[] GetStats(StatType type)
    {
        var concreteTypeStats = base.GetStats(type);

        // With Level 3 and a level entry of 2, the extra Stat has Value 6. At Level 0, matching
        // entries still appear, each with Value 0.
        var additionalFromLevel = AllLevelStats.Where(s => s.StatType == type).Select(s => s * Level);

        return concreteTypeStats.Concat(additionalFromLevel).ToArray();
    }
}
