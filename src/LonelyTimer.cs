using UnityEngine;

// The cat gets lonely when nothing has paid attention to it for duration seconds.
public class LonelyTimer : MonoBehaviour {

	public float duration = 60f;

	CountDownTimer _timer = new CountDownTimer();

	public bool isLonely { get { return _timer.isZero; } }

	public void Restart() {
		_timer.Restart(duration);
	}

	void Awake() {
		Restart();
	}
}
