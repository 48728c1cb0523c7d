using System;
using UnityEngine;

// Counts down from maxTime on a clock (Time.time by default). It keeps running after reaching
// zero; isZero tells that it has.
public class CountDownTimer {
	Func<float> _time;
	float _startTime;
	float _maxTime;
	bool _running;

	public CountDownTimer(Func<float> timeFunction = null) {
		_time = timeFunction ?? (() => Time.time);
	}

	public static CountDownTimer StartNew(float duration, Func<float> timeFunction) {
		var timer = new CountDownTimer(timeFunction);
		timer.Restart(duration);
		return timer;
	}

	public float maxTime { get { return _maxTime; } }

	public float current { get { return _running ? Mathf.Max(0, _maxTime - (_time() - _startTime)) : 0; } }

	public bool isZero { get { return current <= 0; } }

	public bool isRunning { get { return _running; } }

	public void Restart(float duration) {
		_maxTime = duration;
		_startTime = _time();
		_running = true;
	}
}
