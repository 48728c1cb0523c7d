/*
 * Clicking this object switches the tab manager to the named state.
 */
using UnityEngine;

public class CageItemsViewTabSelector : MonoBehaviour
{
	public StateManager tabs;
	public string state;
	
	private void OnClick()
	{
		tabs.ChangeState(state, null);
	}
}
