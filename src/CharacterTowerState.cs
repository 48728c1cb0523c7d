/*
 * Tower-top state: entering sits the cat, pays money equal to the current tower's number, saves,
 * shows the money effect and queues a jump to floor 0 after 5 seconds. A random 1 to 3 second
 * timer periodically re-applies the facing. OnExit cancels the jump so it cannot fire after
 * another state takes over.
 */
using System.Collections;
using UnityEngine;

public class CharacterTowerState : MonoBehaviour, IState
{
	//================================================================================
	// Properties
	//================================================================================
	EventScheduler _scheduler;
	CountDownTimer _timer = new CountDownTimer();

	//================================================================================
	// Variables(Static)
	//================================================================================
	static AppSettings settings
	{
		get { return AppSettingsManager.cachedSettings; }
	}
	static Character character
	{
		get { return Character.finder.cached; }
	}
	ICageItemsData cageItemsData
	{
		get { return DataFinder.Cached<ICageItemsData>(); }
	}
	ICountableItemsData countableItemsData
	{
		get { return DataFinder.Cached<ICountableItemsData>(); }
	}
	
	//================================================================================
	// Messages
	//================================================================================
	public void OnEnter(Hashtable parameters)
	{
		character.animator.PlayAnimation("Sitting", 1.0f);
		_scheduler.ScheduleEvent(() =>
		{
			character.ai.stateManager.ChangeState("Jump", new Hashtable { { "targetFloor", 0 } });
		}, 5.0f);
		_timer.Restart(UnityEngine.Random.Range(1f, 3f));
		
		// E.g. a tower whose number is 3 pays 3 money on each entry.
		int addCount = 1 * NyankoCageItems.Towers(settings)[NyankoCageItems.Tower(cageItemsData).current].number;
		countableItemsData.Money().Acquire(addCount);
		SaveManager.finder.cached.Save();
		Character.finder.cached.GetComponent<PPEffectCreator>().CreateEffect(addCount);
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
	
	void Update()
	{
		if (_timer.isZero)
		{
			// Keeps the current facing, treating a non-negative x scale as right, then starts the
			// next random delay.
			if (character.flip.cachedTransform.localScale.x >= 0f)
				character.flip.SetRight();
			else
				character.flip.SetLeft();
			_timer.Restart(UnityEngine.Random.Range(1f, 3f));
		}
	}
}
