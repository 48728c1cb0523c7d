using System.Collections;
using UnityEngine;

// The cat is held down: squashed while pressed, springing back when the press ends.
public class CharacterSquashState : MonoBehaviour, IState
{
	static Character character
	{
		get { return Character.finder.cached; }
	}

	public void OnEnter(Hashtable parameters)
	{
		character.squasher.Squash(0.1f);
	}

	public void OnExit()
	{
		character.squasher.Unsquash(0.5f);
	}
}
