/*
 * Caps the stats that LevelStats returns. Each returned Stat whose type and mod type match a cap
 * entry is lowered to that cap's value.
 */
using System.Collections.Generic;
using UnityEngine;

public class LevelStatsWithLimit : LevelStats
{
    [Header("Max value for level stat")]
    [SerializeField]
    private List<Stat> _maxStatsValues;

    public override Stat[] GetStats(StatType type)
    {
        var stats = base.GetStats(type);

        // The cap holds per entry, not on a sum. With a cap of 10, entries of 6 and 8 both stay as
        // they are, while a 12 becomes 10.
        foreach (var stat in stats)
        {
            foreach (var maxStat in _maxStatsValues)
            {
                if (stat.StatType == maxStat.StatType && stat.StatModType == maxStat.StatModType)
                {
                    if (stat.Value > maxStat.Value)
                    {
                        stat.Value = maxStat.Value;
                    }
                }
            }
        }
        return stats;
    }
}
