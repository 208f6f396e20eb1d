/*
 * Keeps time-scale requests keyed by token objects and sets Time.timeScale to the smallest one, or
 * 1 when none remain.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System.Linq;

public class TimeScaleManager : MonoBehaviour
{
	public static TimeScaleManager Instance { get; private set; }

	Dictionary<object, float> _timeScales = new Dictionary<object, float>();

	/// <summary>
	/// A token already registered is ignored, so its scale cannot change until it is cancelled.
	/// </summary>
	public void SetTimeScale(float scale, object token) {
		if (_timeScales.ContainsKey(token))
			return;
		_timeScales.Add(token, scale);
		SetTime();
	}

	public void CancelTimeScale(object token) {
		if (!_timeScales.ContainsKey(token))
			return;
		_timeScales.Remove(token);
		SetTime();
	}

	public void SetTimeScale(float scale, float duration) {
		StartCoroutine(AddTimeScaleWithDuration(scale, duration));
	}

	private IEnumerator AddTimeScaleWithDuration(float scale, float duration) {
		object token = new object();
		SetTimeScale(scale, token);
		// WaitForSeconds counts scaled time, so at a lowest scale of 0.5 a 2-second request lasts
		// 4 real seconds.
		yield return new WaitForSeconds(duration);
		CancelTimeScale(token);
	}

	void SetTime() {
		float t = 1;
		if (_timeScales.Count > 0)
			t = _timeScales.Min(s => s.Value);
		Time.timeScale = t;
	}

	private void Awake() {
		Instance = this;
		Time.timeScale = 1;
	}
}
