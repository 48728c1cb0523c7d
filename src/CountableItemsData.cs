using System.Collections;
using UnityEngine;

/// <summary>
/// Counts by item type, kept in the save data under "countable_items".
/// </summary>
public class CountableItemsData : MonoBehaviour, ICountableItemsData
{
	public CountableItem GetItem(string type)
	{
		return new CountableItem(items, type);
	}

	IDictionary items
	{
		get { return (IDictionary)SaveManager.finder.cached.storage.game.SetDefault("countable_items", () => new Hashtable()); }
	}
}
