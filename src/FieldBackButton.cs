/*
 * Locks the back button while a fever runs and unlocks it when the fever finishes, by switching
 * the StateManager on the same object. BackToCage sends the screen manager to the cage.
 */
using UnityEngine;

public class FieldBackButton : MonoBehaviour
{
	private StateManager _stateManager;

	private void Awake()
	{
		_stateManager = GetComponent<StateManager>();
		FeverManager.finder.cached.feverStarted += FeverStarted;
		FeverManager.finder.cached.feverFinished += FeverFinished;
	}

	public void Lock()
	{
		_stateManager.ChangeState("Locked", null);
	}

	public void Unlock()
	{
		_stateManager.ChangeState("Unlocked", null);
	}

	public void BackToCage()
	{
		ScreenManager screenManager = ScreenManager.finder.cached;
		screenManager.GoToCage();
	}

	private void FeverStarted(object sender, System.EventArgs e)
	{
		Lock();
	}

	private void FeverFinished(object sender, System.EventArgs e)
	{
		Unlock();
	}
}
