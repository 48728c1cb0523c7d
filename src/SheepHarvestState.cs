using System.Collections;
using UnityEngine;

// The sheep is shorn: its wool falls away and, after duration seconds, the sheep leaves the field,
// emptying its holder.
public class SheepHarvestState : MonoBehaviour, IState
{
	public float duration = 1f;

	Sheep _sheep;
	EventScheduler _scheduler;

	public void OnEnter(Hashtable parameters)
	{
		_sheep.status.state = SheepState.Harvest;
		_sheep.item.animator.PlayAnimation("Harvest", false);

		var wool = (GameObject)Instantiate(Resources.Load("Wool", typeof(GameObject)));
		wool.transform.parent = _sheep.transform.parent;
		wool.transform.localScale = Vector3.one;
		wool.transform.position = _sheep.transform.position;

		_scheduler.ScheduleEvent(() => Destroy(_sheep.gameObject), duration);
	}

	public void OnExit()
	{
		_scheduler.CancelAllEvents();
	}

	void Awake()
	{
		_sheep = GetComponentInParent<Sheep>();
		_scheduler = gameObject.AddComponent<EventScheduler>();
	}
}
