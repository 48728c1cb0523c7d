using System.Collections;
using UnityEngine;

// The cat enjoys a touch for 1.5 seconds with hearts, then goes back to Idle. With the "pp"
// parameter true (the first touch after a walk) it also pays PP.
public class CharacterTouchedState : MonoBehaviour, IState
{
	public int pp = 1;

	EventScheduler _scheduler;

	static Character character
	{
		get { return Character.finder.cached; }
	}

	public void OnEnter(Hashtable parameters)
	{
		character.animator.PlayAnimation("Touched", 1.0f);
		_scheduler.ScheduleEvent(() =>
		{
			character.ai.stateManager.ChangeState("Idle");
		}, 1.5f);
		for (int i = 0; i < 3; ++i)
			_scheduler.ScheduleEvent(CreateHeart, 0.2f * i);

		if ((bool)parameters["pp"])
		{
			DataFinder.Cached<ICountableItemsData>().Money().Acquire(pp);
			SaveManager.finder.cached.Save();
			character.GetComponent<PPEffectCreator>().CreateEffect(pp);
		}
	}

	public void OnExit()
	{
		_scheduler.CancelAllEvents();
		character.animator.PlayAnimation("Idle", 1.0f);
	}

	void Awake()
	{
		_scheduler = gameObject.AddComponent<EventScheduler>();
	}

	void CreateHeart()
	{
		var obj = (GameObject)Instantiate(Resources.Load("Heart", typeof(GameObject)));
		var scale = UnityEngine.Random.Range(0.5f, 1.0f);
		obj.transform.parent = UIRoot.list[0].transform;
		obj.transform.position = character.transform.position + Vector3.up * 0.2f;
		obj.transform.localScale = new Vector3(scale, scale, 1.0f);
	}
}
