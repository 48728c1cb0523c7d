/*
 * Sitting state: entering plays the Sitting animation, leaving returns to Idle, and each frame the
 * cat turns to face the ball.
 */
using System.Collections;
using UnityEngine;

public class CharacterSittingState : MonoBehaviour, IState
{
	//================================================================================
	// Variables(Static)
	//================================================================================
	static Character character
	{
		get { return Character.finder.cached; }
	}
	static Ball ball
	{
		get { return Ball.finder.cached; }
	}

	//================================================================================
	// Messages
	//================================================================================
	public void OnEnter(Hashtable parameters)
	{
		character.animator.PlayAnimation("Sitting", 1.0f);
	}	
	
	public void OnExit()
	{
		character.animator.PlayAnimation("Idle", 1.0f);
	}
	
	void Update()
	{
		var ballPos = ball.transform.position;
		// A ball at exactly the cat's x counts as being on the left.
		if (ballPos.x <= character.transform.position.x)
			character.flip.SetLeft();
		else
			character.flip.SetRight();
	}
}
