using RxTween;
using UnityEngine;

// Squashes this object flat (scale 1.2 x 0.8) and springs it back, over the given times.
public class Squasher : MonoBehaviour {

	static readonly Vector3 squashedScale = new Vector3(1.2f, 0.8f, 1f);

	Transform _cachedTransform;
	Vector3 _from;
	Vector3 _to;
	float _duration;
	float _elapsed;
	bool _unsquashing;
	bool _running;

	public void Squash(float time) {
		Begin(squashedScale, time, false);
	}

	// Springs back to the normal scale with an elastic overshoot.
	public void Unsquash(float time) {
		Begin(Vector3.one, time, true);
	}

	// Stops where it is, or at the normal scale when reset is true.
	public void Abort(bool reset) {
		_running = false;
		if (reset) _cachedTransform.localScale = Vector3.one;
	}

	void Begin(Vector3 to, float time, bool unsquashing) {
		_from = _cachedTransform.localScale;
		_to = to;
		_duration = time;
		_elapsed = 0;
		_unsquashing = unsquashing;
		_running = true;
	}

	void Awake() {
		_cachedTransform = transform;
	}

	void Update() {
		if (!_running) return;
		_elapsed += Time.deltaTime;
		float t = _duration > 0 ? Mathf.Clamp01(_elapsed / _duration) : 1;
		float k = _unsquashing ? EasingCurves.ElasticOut(t) : EasingCurves.QuadraticOut(t);
		_cachedTransform.localScale = _from + (_to - _from) * k;
		if (t >= 1) _running = false;
	}
}
