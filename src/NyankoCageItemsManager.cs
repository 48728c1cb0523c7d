using UnityEngine;

// Shows the cage items placed in the cage: each sprite is named after the current item's id, set on
// start (the cage is made anew with each entry into the Home screen).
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
	}
}
