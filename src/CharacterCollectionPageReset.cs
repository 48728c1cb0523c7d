/*
 * When the screen changes from CharacterCollection to Home, resets the collection's shared page
 * index so the next visit starts at page 0.
 */
using UnityEngine;

public class CharacterCollectionPageReset : MonoBehaviour
{
	private ScreenManager _screenManager;
	
	private void Awake()
	{
		_screenManager = GetComponent<ScreenManager>();
		_screenManager.stateManager.stateChanged += OnScreenChanged;
	}
	
	private void OnScreenChanged(object sender, StateChangedEventArgs e)
	{
		if(e.from == "CharacterCollection" && e.to == "Home")
		{
			CharacterCollectionView.ResetCurrentPage();
		}
	}
}
