/*
 * Floats an object upward at 1000 units per second while it sways sideways on a sine wave from a
 * random phase. Its parent is destroyed after half a second.
 */
using UnityEngine;

public class Heart : MonoBehaviour
{
	private const float duration = 0.5f;

	private float _baseAngle;

	private CountUpTimer _timer = new CountUpTimer(null);

	private void Start()
	{
		_baseAngle = Random.Range(0f, 360f) * Mathf.Deg2Rad;
		_timer.Start();
		Object.Destroy(base.transform.parent.gameObject, 0.5f);
	}

	private void Update()
	{
		Vector3 localPosition = base.transform.localPosition;
		// Sway amplitude grows from 50 and is clamped at 200 once elapsed reaches 0.375; at 0.25
		// elapsed it is 0.75 × 200 = 150.
		localPosition.x = Mathf.Sin(_baseAngle + Mathf.PI * 2f * _timer.elapsed) * 200f * Mathf.Clamp01(0.25f + _timer.elapsed / 0.5f);
		localPosition.y += 1000f * Time.deltaTime;
		base.transform.localPosition = localPosition;
	}
}
