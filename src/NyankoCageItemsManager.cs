using UnityEngine;

// Shows the cage items placed in the cage: each sprite is named after the current item's id. They
// are refreshed on start and whenever the Home screen comes back (after a purchase, say).
public class NyankoCageItemsManager : MonoBehaviour
{
	public UISprite ball;
	public UISprite tower;
	public UISprite litterbox;

	ICageItemsData cageItemsData
	{
		get { return DataFinder.Cached<ICageItemsData>(); }
	}

	void Refresh()
	{
		ball.spriteName = cageItemsData.Ball().current;
		tower.spriteName = cageItemsData.Tower().current;
		litterbox.spriteName = cageItemsData.Litterbox().current;
	}

	void Start()
	{
		Refresh();
		ScreenManager.finder.cached.stateManager.stateChanged += OnViewChanged;
	}

	void OnDestroy()
	{
		var screenManager = ScreenManager.finder.Cached(true);
		if (screenManager) screenManager.stateManager.stateChanged -= OnViewChanged;
	}

	void OnViewChanged(object sender, StateChangedEventArgs e)
	{
		if (e.to == "Home") Refresh();
	}
}
