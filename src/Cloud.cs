/*
 * Scrolls a cloud horizontally at speed units per second of its own clock, which runs ten times
 * faster during fever, wrapping x into about -1000 to 1000.
 */
using UnityEngine;

public class Cloud : MonoBehaviour
{
	public float speed = 100f;
	
	Transform _cachedTransform;
	float _initialX;
	CountUpTimer _timer;
	float _t;
	
	static float timeScale
	{
		get { return FeverManager.finder.cached.isRunning ? 10f : 1f; }
	}
	
	//================================================================================
	// Messages 
	//================================================================================
	void Awake()
	{
		_cachedTransform = transform;
		_initialX = _cachedTransform.position.x;
	}
	
	void Start()
	{
		_timer = CountUpTimer.StartNew(() => _t);
	}
	
	void Update()
	{
		_t += Time.deltaTime * timeScale;
		var x = _initialX;
		x += speed * _timer.elapsed;
		// Wraps by 2000: an x of 2600 gives round(1.3)=1, leaving 600.
		x -= Mathf.RoundToInt(x / 2000f) * 2000f;
		_cachedTransform.localPosition = _cachedTransform.localPosition.ReplaceX(x);
	}
}
