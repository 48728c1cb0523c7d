using System.Collections;
using UnityEngine;

// Stands still; a cat that the lonely timer finds lonely moves on to the Lonely state.
public class CharacterIdleState : MonoBehaviour, IState
{
	LonelyTimer _lonelyTimer;

	static Character character
	{
		get { return Character.finder.cached; }
	}

	public void OnEnter(Hashtable parameters)
	{
		character.animator.PlayAnimation("Idle", 1.0f);
	}

	public void OnExit()
	{
	}

	void Awake()
	{
		_lonelyTimer = GetComponentInParent<LonelyTimer>();
	}

	void Update()
	{
		if (_lonelyTimer.isLonely)
			character.ai.stateManager.ChangeState("Lonely");
	}
}
