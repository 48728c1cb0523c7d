using System;
using UnityEngine;

// Counts the time since Start on a clock (Time.time by default); elapsed is 0 before Start.
public class CountUpTimer {
	Func<float> _time;
	float? _startTime;

	public CountUpTimer(Func<float> timeFunction) {
		_time = timeFunction ?? (() => Time.time);
	}

	public static CountUpTimer StartNew(Func<float> timeFunction) {
		var timer = new CountUpTimer(timeFunction);
		timer.Start();
		return timer;
	}

	public float elapsed { get { return _startTime == null ? 0 : _time() - _startTime.Value; } }

	public void Start() {
		_startTime = _time();
	}
}
