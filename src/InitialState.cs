using UnityEngine;

// Enters the named state of the StateManager on this object when it starts (e.g. the first tab of
// the cage items view).
public class InitialState : MonoBehaviour
{
	public string stateName;

	void Start()
	{
		GetComponent<StateManager>().ChangeState(stateName);
	}
}
