/*
 * Computes a unit's value for one stat by pooling entries from its own Stats component, from every
 * buff in a child BuffManager and from any extra Stats passed in, and re-raises the BuffManager's
 * change event as StatsChanged. Awake must run first, since GetStat and Start use the components
 * it looks up.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

[RequireComponent(typeof(Stats))]
public class StatsManager : MonoBehaviour
{
	public Stats LocalStats { get; private set; }
	public BuffManager BuffManager { get; private set; }

	public event EventHandler<EventArgs> StatsChanged;

	/// <summary>
	/// Flat values are summed and multiplied by one plus the sum of percent values; flats 10 and 5
	/// with percents 0.2 and 0.1 give 15 * 1.3 = 19.5, and entries of other mod types add nothing.
	/// </summary>
	public float GetStat(StatType type, params Stats[] additionalStats) {
		List<Stat> stats = new List<Stat>();
		stats.AddRange(LocalStats.GetStats(type));
		foreach (Buff b in BuffManager.Buffs)
			stats.AddRange(b.Stats.GetStats(type));
		foreach (Stats e in additionalStats)
			stats.AddRange(e.GetStats(type));
		if(stats.Count == 0)
			throw new ArgumentException(string.Format("Unit ({0}) hasn't stat: {1}", name, type));
		float flatSum = 0;
		float percentFactor = 1;
		stats = stats.OrderBy(s => (int)s.StatModType).ToList();
		foreach (Stat stat in stats)
		{
			if (stat.StatModType == StatModType.Flat)
				flatSum += stat.Value;
			else if (stat.StatModType == StatModType.Percent)
				percentFactor += stat.Value;
		}
		return flatSum * percentFactor;
	}

	protected void OnStatsChanged() {
		if (StatsChanged == null)
			return;
		StatsChanged(this, EventArgs.Empty);
	}

	private void Awake() {
		LocalStats = GetComponent<Stats>();
		BuffManager = GetComponentInChildren<BuffManager>();
	}

	private void Start() {
		BuffManager.BuffsChanged += BuffsChanged;
	}

	private void BuffsChanged(object sender, EventArgs e) {
		OnStatsChanged();
	}
}
