using System.Collections;
using UnityEngine;

/// <summary>
/// Placed and owned cage items by type, kept in the save data under "cage_items".
/// </summary>
public class CageItemsData : MonoBehaviour, ICageItemsData
{
	static CageItemsSettings settings
	{
		get { return AppSettingsManager.cachedSettings.cageItemsSettings; }
	}

	public CageItemType GetItemType(string type)
	{
		var data = (IDictionary)types.SetDefault(type, () => new Hashtable());
		return new CageItemType(data, settings.DefaultId(type));
	}

	public CageItemType GetBackground()
	{
		return GetItemType(settings.backgroundType);
	}

	IDictionary types
	{
		get { return (IDictionary)SaveManager.finder.cached.storage.game.SetDefault("cage_items", () => new Hashtable()); }
	}
}
