/*
 * Runs a timed fever mode. StartFever starts a countdown, switches the music and raises
 * feverStarted. While it runs, Update sets the fever timeScale on the item generator and every
 * field item each frame, so items created during fever are sped up too. At zero it restores scale
 * 1, drops the timer, restores field music and raises feverFinished.
 */
using System;
using UnityEngine;

public class FeverManager : MonoBehaviour
{
	public static readonly ComponentFinderWithTag<FeverManager> finder = new ComponentFinderWithTag<FeverManager>("FeverManager");
	
	private Field _field;
	private FieldItemGenerator _fieldItemGenerator;
	private CountDownTimer _timer;
	
	public float duration = 15;
	public float timeScale = 100;
	
	public event EventHandler feverStarted;
	public event EventHandler feverFinished;
	
	public float normalizedRemainingTime
	{
		// Remaining share clamped to 0 to 1; 7.5 left of 15 gives 0.5.
		get { return Mathf.Clamp01(_timer.current / _timer.maxTime); }
	}
	
	public bool isRunning
	{
		get { return _timer != null && _timer.isRunning; }
	}
	
	public void StartFever()
	{
		// A call during a running fever is ignored; it neither restarts nor extends the timer.
		if(isRunning) return;
		_timer = CountDownTimer.StartNew(duration, null);
		BGMManager.finder.cached.PlayBGM(BGMType.Fever);
		OnFeverStarted(EventArgs.Empty);
	}
	
	protected virtual void OnFeverStarted(EventArgs e)
	{
		if(feverStarted != null) feverStarted(this, e);
	}
	
	protected virtual void OnFeverFinished(EventArgs e)
	{
		if(feverFinished != null) feverFinished(this, e);
	}
	
	private void Awake()
	{
		_field = Field.finder.cached;
		_fieldItemGenerator = _field.GetComponent<FieldItemGenerator>();
	}
	
	private void Update()
	{
		if(isRunning) {
			if(_timer.isZero) {
				_fieldItemGenerator.timeScale = 1;
				
				foreach(var item in _field.items) {
					item.timeScale = 1;
				}
				
				// With the timer null, isRunning turns false, so this end step runs once per
				// fever.
				_timer = null;
				BGMManager.finder.cached.PlayBGM(BGMType.Field);
				OnFeverFinished(EventArgs.Empty);
			} else {
				_fieldItemGenerator.timeScale = timeScale;
				
				foreach(var item in _field.items) {
					item.timeScale = timeScale;
				}
			}
		}
	}
}
