using System.Collections;
using UnityEngine;

// Stands still for a few seconds, then walks to a random point of the floor; a cat that the lonely
// timer finds lonely moves on to the Lonely state.
public class CharacterIdleState : MonoBehaviour, IState
{
	LonelyTimer _lonelyTimer;
	EventScheduler _scheduler;

	static Character character
	{
		get { return Character.finder.cached; }
	}

	public void OnEnter(Hashtable parameters)
	{
		character.animator.PlayAnimation("Idle", 1.0f);
		_scheduler.ScheduleEvent(() =>
		{
			character.ai.stateManager.ChangeState("Walk", new Hashtable {
				{ "targetPosition", MovableArea.finder.cached.GetRandomPoint() }
			});
		}, 3.0f);
	}

	public void OnExit()
	{
		_scheduler.CancelAllEvents();
	}

	void Awake()
	{
		_lonelyTimer = GetComponentInParent<LonelyTimer>();
		_scheduler = gameObject.AddComponent<EventScheduler>();
	}

	void Update()
	{
		if (_lonelyTimer.isLonely)
			character.ai.stateManager.ChangeState("Lonely");
	}
}
