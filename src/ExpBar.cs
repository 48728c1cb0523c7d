/*
 * Animates a progress bar with iTween, starting each animation after a delay of 1 on a scheduler
 * whose clock is Time.frameCount. A rising value tweens straight to the target. A falling value,
 * or an explicit lap, first fills the bar to 1, and then NextLap tweens it from 0 up to the
 * target.
 */
using System.Collections;
using UnityEngine;

public class ExpBar : MonoBehaviour
{
	public UIProgressBar progressBar;

	private EventScheduler _scheduler;

	private void Awake()
	{
		_scheduler = gameObject.AddComponent<EventScheduler>();
		_scheduler.time = () => Time.frameCount;
	}

	public void ChangeProgress(float progress, bool withoutAnimation = false, bool lap = false)
	{
		if (withoutAnimation)
		{
			progressBar.value = progress;
			return;
		}
		// Stops the previous tween on this object so it no longer writes to the bar.
		iTween.Stop(base.gameObject);
		if (!lap && progress >= progressBar.value)
		{
			_scheduler.ScheduleEvent(delegate
			{
				iTween.ValueTo(base.gameObject, new Hashtable
				{
					{
						"from",
						progressBar.value
					},
					{
						"to",
						progress
					},
					{
						"time",
						0.5f
					},
					{
						"onupdate",
						"UpdateProgress"
					}
				});
			}, 1f);
		}
		else
		{
			// Example: with the bar at 0.8 and a new progress of 0.3, the bar fills from 0.8 to 1,
			// then animates from 0 to 0.3.
			_scheduler.ScheduleEvent(delegate
			{
				iTween.ValueTo(base.gameObject, new Hashtable
				{
					{
						"from",
						progressBar.value
					},
					{
						"to",
						1f
					},
					{
						"time",
						0.5f
					},
					{
						"onupdate",
						"UpdateProgress"
					},
					{
						"oncompleteparams",
						progress
					},
					{
						"oncomplete",
						"NextLap"
					}
				});
			}, 1f);
		}
	}

	/// <summary>
	/// iTween calls this by name through onupdate, once for each interpolated value.
	/// </summary>
	private void UpdateProgress(float progress)
	{
		progressBar.value = progress;
	}

	private void NextLap(float progress)
	{
		iTween.Stop(base.gameObject);
		_scheduler.ScheduleEvent(delegate
		{
			iTween.ValueTo(base.gameObject, new Hashtable
			{
				{
					"from",
					0f
				},
				{
					"to",
					progress
				},
				{
					"time",
					0.5f
				},
				{
					"onupdate",
					"UpdateProgress"
				}
			});
		}, 1f);
	}
}
