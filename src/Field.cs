using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

// The field: item holders (its children) with the items placed in them. The items are saved under
// "field_items" by the field settings and loaded back when the field starts.
public class Field : MonoBehaviour
{
	public static readonly ComponentFinderWithTag<Field> finder = new ComponentFinderWithTag<Field>("Field");

	public FieldItem itemPrefab;

	FieldItemHolder[] _itemHolders;
	DateTime _startUtc;
	float _startTime;
	DateTime? _pausedUtc;

	static FieldSettings fieldSettings
	{
		get { return AppSettingsManager.cachedSettings.fieldSettings; }
	}

	static IDictionary game
	{
		get { return SaveManager.finder.cached.storage.game; }
	}

	public FieldItemHolder[] itemHolders
	{
		get { return _itemHolders; }
	}

	public IEnumerable<FieldItem> items
	{
		get { return _itemHolders.Where(h => !h.isEmpty).Select(h => h.item); }
	}

	// The field's clock: UTC time when the field started, advanced by game time since then, so
	// field items age with the frame loop, and by the real time of each pause.
	public DateTime now
	{
		get { return _startUtc.AddSeconds(Time.time - _startTime); }
	}

	public FieldItem PlaceItemAt(FieldItemStatus status, FieldItemHolder holder)
	{
		var item = (FieldItem)Instantiate(itemPrefab);
		item.transform.parent = holder.transform;
		item.transform.localPosition = Vector3.zero;
		item.transform.localScale = Vector3.one;
		item.status = status;
		item.sprite.depth = holder.relativeDepth;
		holder.item = item;
		return item;
	}

	public void DumpItems()
	{
		game["field_items"] = fieldSettings.DumpItems(this);
	}

	void Awake()
	{
		_itemHolders = GetComponentsInChildren<FieldItemHolder>();
		_startUtc = DateTime.UtcNow;
		_startTime = Time.time;
	}

	void Start()
	{
		fieldSettings.LoadItems(this, (IList)game.Fetch("field_items", () => new ArrayList()));
		BGMManager.finder.cached.PlayBGM(BGMType.Field);
	}

	void OnApplicationPause(bool pause)
	{
		if (pause)
			_pausedUtc = DateTime.UtcNow;
		else if (_pausedUtc != null)
		{
			_startUtc += DateTime.UtcNow - _pausedUtc.Value;
			_pausedUtc = null;
		}
	}
}
