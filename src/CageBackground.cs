/*
 * Shows the cage background whose name is kept in the shared cage items data. The background loads
 * from Resources on Start and whenever the screen state changes to Home, and it is cleared on any
 * other state. Setting current writes the new name to that data and reloads at once.
 */
using UnityEngine;

public class CageBackground : MonoBehaviour
{
	public UITexture uiTexture;

	public string current
	{
		get
		{
			return cageItemsData.GetBackground().current;
		}
		set
		{
			cageItemsData.GetBackground().current = value;
			Refresh();
		}
	}

	private ICageItemsData cageItemsData
	{
		get
		{
			return DataFinder.Cached<ICageItemsData>();
		}
	}

	public static readonly ComponentFinderWithTag<CageBackground> finder = new ComponentFinderWithTag<CageBackground>("CageBackground");

	public void Clear()
	{
		uiTexture.mainTexture = null;
		uiTexture.material = null;
	}

	public void Refresh()
	{
		Clear();
		// Texture and material load from the same path, Cage Background Textures/<name>.
		// Resources.Load returns null when nothing is found there.
		uiTexture.mainTexture = (Texture2D)Resources.Load(string.Format("Cage Background Textures/{0}", current), typeof(Texture2D));
		uiTexture.material = (Material)Resources.Load(string.Format("Cage Background Textures/{0}", current), typeof(Material));
		uiTexture.CreatePanel();
	}

	private void Awake()
	{
		// Subscribes here and unsubscribes in OnDestroy, so the handler goes away with the
		// component.
		ScreenManager screenManager = ScreenManager.finder.cached;
		screenManager.stateManager.stateChanged += OnViewChanged;
	}

	private void Start()
	{
		Refresh();
	}

	private void OnDestroy()
	{
		ScreenManager cached = ScreenManager.finder.cached;
		cached.stateManager.stateChanged -= OnViewChanged;
	}

	private void OnViewChanged(object sender, StateChangedEventArgs e)
	{
		if (e.to == "Home")
		{
			Refresh();
		}
		else
		{
			Clear();
		}
	}
}
