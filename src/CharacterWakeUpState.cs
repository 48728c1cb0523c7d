/*
 * Wake-up state: plays the WakeUp animation, unsquashes the cat over 0.5, pays 10 money with a
 * save, effect and sound, spawns five hearts and returns to Idle after 1 second. OnExit cancels
 * whatever is still queued, aborts the squash and resets to Idle.
 */
using System.Collections;
using UnityEngine;

public class CharacterWakeUpState : MonoBehaviour, IState
{
	//================================================================================
	// Properties
	//================================================================================
	EventScheduler _scheduler;
	
	//================================================================================
	// Variables(Static)
	//================================================================================
	static Character character
	{
		get { return Character.finder.cached; }
	}

	//================================================================================
	// Messages
	//================================================================================
	public void OnEnter(Hashtable parameters)
	{
		character.animator.PlayAnimation("WakeUp", 1.0f);
		character.squasher.Unsquash(0.5f);
		
		_scheduler.ScheduleEvent(() =>
		{	
			character.ai.stateManager.ChangeState("Idle");
		}, 1.0f);
		
		for (int i=0; i<5; ++i)
		{
			// Hearts fire at 0, 0.1, 0.2, 0.3 and 0.4 seconds, all before the 1-second switch to
			// Idle.
			_scheduler.ScheduleEvent(() =>
			{	
				CreateHeart();
			}, 0.1f * i);
		}
		
		DataFinder.Cached<ICountableItemsData>().Money().Acquire(10);
		SaveManager.finder.cached.Save();
		character.GetComponent<PPEffectCreator>().CreateEffect(10);
		
		var obj = (GameObject)Instantiate(Resources.Load("SE/Delighted Sound", typeof(GameObject)));
		// The sound object is destroyed once its clip's length has passed.
		Destroy(obj, obj.audio.clip.length);
	}
	
	public void OnExit()
	{
		// Cancelling stops the Idle switch and any unfired hearts from running after the state has
		// been left.
		_scheduler.CancelAllEvents();
		character.squasher.Abort(true);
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
