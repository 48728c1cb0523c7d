/*
 * Builds one cell per Background item when Start runs, then routes every cell click through
 * OnItemClicked, which checks selected, locked, owned and affordable in that order. Placing writes
 * the current background, saves and refreshes all cells. Money, level and ownership are read fresh
 * from the data finders on each use.
 */
using System.Linq;
using UnityEngine;

// Lists the Background cage items in number order on a grid of columnCount columns. Clicking an
// owned one places it; clicking a buyable one buys and places it after confirmation.
public class CageBackgroundsView : MonoBehaviour
{
	public int columnCount;
	public Vector3 spacing;
	public CageBackgroundsViewItem itemPrefab;
	public Transform itemsRoot;

	private CageBackgroundsViewItem[] _items;

	private ICountableItemsData countableItemsData
	{
		get { return DataFinder.Cached<ICountableItemsData>(); }
	}

	private CageItemType backgrounds
	{
		get { return DataFinder.Cached<ICageItemsData>().GetBackground(); }
	}

	private static CageItemMetadata GetMetadata(string id)
	{
		return AppSettingsManager.cachedSettings.cageItems["Background"][id];
	}

	private void Start()
	{
		var metadatas = AppSettingsManager.cachedSettings.cageItems["Background"].Values.OrderBy(m => m.number).ToArray();
		// Cells fill rows left to right: with columnCount 3, the fifth item (i = 4) lands at
		// column 1, row 1. A columnCount of 0 throws DivideByZeroException.
		_items = metadatas.Select((metadata, i) => CreateItem(metadata, i % columnCount, i / columnCount)).ToArray();
		UpdateStates();
	}

	private CageBackgroundsViewItem CreateItem(CageItemMetadata metadata, int x, int y)
	{
		var item = (CageBackgroundsViewItem)Instantiate(itemPrefab);
		item.id = metadata.id;
		item.transform.parent = itemsRoot;
		// The Vector2 converts with z 0, so every cell lies at z 0 whatever spacing.z is.
		item.transform.localPosition = Vector3.Scale(spacing, new Vector2(x, y));
		item.transform.localScale = Vector3.one;
		item.thumbnailSprite.spriteName = string.Format("{0}_{1}", metadata.type, metadata.id);
		item.nameLabel.text = Localization.Get(string.Format("{0}_{1}_NAME", metadata.type, metadata.id));
		// Cells only report clicks; every decision stays in this view.
		item.clicked += OnItemClicked;
		return item;
	}

	private void UpdateStates()
	{
		int level = DataFinder.Cached<ILevelData>().level;
		foreach (var item in _items)
		{
			// Same priority as the cage items view: selected, then locked, then owned.
			if (backgrounds.current == item.id)
				item.UpdateState(CageBackgroundsViewItem.State.Selected);
			else if (GetMetadata(item.id).unlockLevel > level)
				item.UpdateState(CageBackgroundsViewItem.State.Locked);
			else if (backgrounds.IsItemOwned(item.id))
				item.UpdateState(CageBackgroundsViewItem.State.Owned);
			else
				item.UpdateState(CageBackgroundsViewItem.State.Buyable);
		}
	}

	private void OnItemClicked(object sender, System.EventArgs e)
	{
		string id = ((CageBackgroundsViewItem)sender).id;
		var metadata = GetMetadata(id);
		// Clicking the background already placed does nothing, not even a sound.
		if (backgrounds.current == id) return;
		if (metadata.unlockLevel > DataFinder.Cached<ILevelData>().level)
		{
			var messageDialog = DialogManager.finder.cached.ShowDialog<MessageDialog>(null);
			messageDialog.text = string.Format(Localization.Get("CAGE_ITEM_LOCKED"), metadata.unlockLevel);
			PlaySound("Locked Sound");
		}
		else if (backgrounds.IsItemOwned(id))
		{
			Place(id);
			PlaySound("Switch Sound");
		}
		else if (countableItemsData.Money().count >= metadata.price)
		{
			string itemName = Localization.Get(string.Format("{0}_{1}_NAME", metadata.type, metadata.id));
			var confirmDialog = DialogManager.finder.cached.ShowDialog<ConfirmationDialog>(null);
			confirmDialog.text = string.Format(Localization.Get("CAGE_ITEM_PURCHASE_CONFIRMATION_FORMAT"), itemName);
			confirmDialog.dialog.closed += (object s, System.EventArgs args) => {
				if (confirmDialog.isOK)
				{
					countableItemsData.Money().Consume(metadata.price);
					backgrounds.MakeItemAsOwned(id);
					Place(id);
				}
			};
			// The sound plays when the confirmation opens, not when it is answered.
			PlaySound("Switch Sound");
		}
		else
		{
			var messageDialog = DialogManager.finder.cached.ShowDialog<MessageDialog>(null);
			messageDialog.text = Localization.Get("CAGE_ITEM_NOT_ENOUGH_MONEY");
			PlaySound("Switch Sound");
		}
	}

	private void Place(string id)
	{
		// Save follows the change so it persists, and UpdateStates moves the Selected mark to the
		// new item.
		CageBackground.finder.cached.current = id;
		SaveManager.finder.cached.Save();
		UpdateStates();
	}

	private void PlaySound(string soundName)
	{
		var sound = (GameObject)Instantiate(Resources.Load("SE/" + soundName, typeof(GameObject)));
		// The sound object is destroyed once its clip has had time to play.
		Destroy(sound, sound.audio.clip.length);
	}
}
