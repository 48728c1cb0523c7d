using System.Collections;
using UnityEngine;

// The cat sulks alone until someone touches it (CatAI then makes it Delighted).
public class CharacterLonelyState : MonoBehaviour, IState
{
	static Character character
	{
		get { return Character.finder.cached; }
	}

	public void OnEnter(Hashtable parameters)
	{
		character.animator.PlayAnimation("Lonely", 1.0f);
	}

	public void OnExit()
	{
		character.animator.PlayAnimation("Idle", 1.0f);
	}
}
