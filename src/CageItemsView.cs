/*
 * Shows a grid of cage items for whichever tab is active, and lets the player select, buy or be
 * refused an item. A tab change from the instantiated tab StateManager calls UpdateItems, which
 * destroys every cell in _items and builds new ones from the settings for that item type. Each
 * cell gets a state and a click handler. Any selection or purchase calls UpdateItems again, so the
 * grid is always rebuilt rather than patched.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

public class CageItemsView : MonoBehaviour
{
	public int columnCount;
	public int rowCount;
	public Vector3 spacing;
	public StateManager tabsPrefab;
	public CageItemsViewItem itemPrefab;
	public Transform tabsRoot;
	public Transform itemsRoot;
	public UISprite[] tabFrames;
	
	/// <summary>
	/// Instance of tabsPrefab placed under tabsRoot; its state changes drive all grid rebuilds.
	/// </summary>
	private StateManager _tabs;
	private List<CageItemsViewItem> _items = new List<CageItemsViewItem>();
	
	public IEnumerable<CageItemsViewItem> items
	{
		get { return _items; }
	}
	
	private ICountableItemsData countableItemsData
	{
		get { return DataFinder.Cached<ICountableItemsData>(); }
	}
	
	private ICageItemsData cageItemsData
	{
		get { return DataFinder.Cached<ICageItemsData>(); }
	}
	
	private const string PURCHASE_CONFIRMATION_FORMAT_LOCALIZATION_KEY = "CAGE_ITEM_PURCHASE_CONFIRMATION_FORMAT";
	private const string PLACE_CONFIRMATION_LOCALIZATION_KEY = "CAGE_ITEM_PLACE_CONFIRMATION";
	private const string NOT_ENOUGH_MONEY = "CAGE_ITEM_NOT_ENOUGH_MONEY";

	private void Awake()
	{
		_tabs = (StateManager)Instantiate(tabsPrefab);
		_tabs.transform.parent = tabsRoot;
		_tabs.transform.localPosition = Vector3.zero;
		_tabs.transform.localScale = Vector3.one;
		// The grid is only filled from OnTabChanged, so it stays empty until the tab manager
		// reports a state.
		_tabs.stateChanged += OnTabChanged;
	}
	
	private void OnTabChanged(object sender, StateChangedEventArgs e)
	{
		var tabs = (StateManager)sender;
		var tabState = tabs.current.GetComponent<CageItemsViewTabState>();
		UpdateItems(tabState.itemType);

		for(int i = 0; i < tabFrames.Length; i++)
		{
			var frame = tabFrames[i];
			// The active tab frame is drawn red at depth 2, above the orange frames at depth 1.
			frame.spriteName = i == tabState.tabIndex ? "tab_frame_red" : "tab_frame_orange";
			frame.depth = i == tabState.tabIndex ? 2 : 1;
		}
		
		// The switch sound is skipped when the change has no from state.
		if(e.from != null)
		{
			PlaySound("Switch Sound");
		}
	}
	
	private void UpdateItems(string type)
	{
		ClearItems();
		// Metadata is sorted by number, so the grid order follows that field, not dictionary
		// order.
		var itemMetadatas = AppSettingsManager.cachedSettings.cageItems[type].Values.OrderBy(m => m.number).ToArray();
		CageItemType cageItemType = cageItemsData.GetItemType( type );
		
		// i counts cells row by row across the whole grid. With 3 columns, 2 rows and 4 items,
		// cells 0 to 3 are shown and 4 to 5 are hidden. Items past rowCount * columnCount never
		// appear.
		int i = 0;
		for(int y = 0; y < rowCount; y++)
		{
			for(int x = 0; x < columnCount; x++)
			{
				var item = CreateItem(x, y);
				_items.Add(item);
				
				if(i < itemMetadatas.Length)
				{
					var metadata = itemMetadatas[i];
					item.gameObject.SetActive(true);
					item.metadata = metadata;
					item.RefreshThumbnail();
					
					// Checks run in a fixed order: current item, then level lock, then owned, else
					// buyable. So the current item shows as Selected even if its unlock level is
					// above the player's.
					if( cageItemType.current == metadata.id )
					{
						item.UpdateState(CageItemsViewItem.State.Selected);
					}
					else if( metadata.unlockLevel > DataFinder.Cached<ILevelData>().level )
					{
						item.UpdateState( CageItemsViewItem.State.Locked ) ;
					}
					else if(cageItemType.IsItemOwned( metadata.id ))
					{
						item.UpdateState(CageItemsViewItem.State.Owned);
					}
					else
					{
						item.UpdateState(CageItemsViewItem.State.Buyable);
					}
					
					// The handler captures this cell's metadata and the item type. It checks
					// level, ownership and money again at click time, not from the state shown on
					// the cell.
					item.selected += (object sender, System.EventArgs e) => {
						var selected = (CageItemsViewItem)sender;
						string selectedId = selected.metadata.id;
						if( cageItemType.current == selectedId ) return;
						if( metadata.unlockLevel > DataFinder.Cached<ILevelData>().level )
						{
						    MessageDialog messageDialog = DialogManager.finder.cached.ShowDialog<MessageDialog>(null);
						    messageDialog.text = string.Format( Localization.Get( "CAGE_ITEM_LOCKED" ), metadata.unlockLevel );
						    PlaySound("Locked Sound");
						}
						else if( cageItemType.IsItemOwned( selectedId ))
						{
							cageItemType.current = selectedId;
							// Rebuilding destroys every cell, including the one raising this
							// event, so nothing may use selected after this call.
							UpdateItems(type);
							PlaySound("Switch Sound");
						}
						else if( countableItemsData.Money().count >= metadata.price )
						{
							// Money is taken only when the dialog closes with OK. The money check
							// happens before the dialog opens and is not repeated on confirm.
							ShowPurchaseConfirmation(metadata, bought => {
								if(bought) {
									countableItemsData.Money().Consume(metadata.price);
									cageItemType.MakeItemAsOwned( selectedId );
									cageItemType.current = selectedId;
									UpdateItems(type);
								}
							});
							// The sound plays as soon as the dialog opens, before the player
							// answers.
							PlaySound("Switch Sound");
						}
						else
						{
							ShowCannotAfford();
							PlaySound("Switch Sound");
						}
					};
				}
				else
				{
					item.gameObject.SetActive(false);
				}
				
				i++;
			}
		}
	}
	
	private void PlaySound(string soundName)
	{
		// Loads a sound prefab from Resources under "SE/" and destroys the instance once its clip
		// length has passed.
		var click = (GameObject)Instantiate(Resources.Load("SE/" + soundName, typeof(GameObject)));
		Destroy(click, click.audio.clip.length);
	}
	
	private void ClearItems()
	{
		foreach(var item in _items)
		{
			Destroy(item.gameObject);
		}
		// Unity's Destroy takes effect later, but the list is emptied at once, so the next fill
		// starts fresh.
		_items.Clear();
	}
	
	private void ShowPurchaseConfirmation(CageItemMetadata metadata, System.Action<bool> onBought)
	{
		// The name key is built as type_id_NAME from the metadata.
		string itemName = Localization.Get(string.Format("{0}_{1}_NAME", metadata.type, metadata.id));
		string confirmationMessage = string.Format(Localization.Get(PURCHASE_CONFIRMATION_FORMAT_LOCALIZATION_KEY), itemName);
		var confirmDialog = DialogManager.finder.cached.ShowDialog<ConfirmationDialog>(null);
		confirmDialog.text = confirmationMessage;
		confirmDialog.dialog.closed += (object sender, System.EventArgs e) => {
			onBought(confirmDialog.isOK);
		};
	}
	
	private void ShowCannotAfford()
	{
		var messageDialog = DialogManager.finder.cached.ShowDialog<MessageDialog>(null);
		messageDialog.text = Localization.Get(NOT_ENOUGH_MONEY);
	}
	
	private CageItemsViewItem CreateItem(int x, int y)
	{
		var item = (CageItemsViewItem)Instantiate(itemPrefab);
		item.x = x;
		item.y = y;
		item.transform.parent = itemsRoot;
		// The Vector2 becomes a Vector3 with z 0, so spacing (100, -120, 5) at x 2, y 1 gives
		// (200, -120, 0).
		item.transform.localPosition = Vector3.Scale(spacing, new Vector2(x, y));
		item.transform.localScale = Vector3.one;
		return item;
	}
}
