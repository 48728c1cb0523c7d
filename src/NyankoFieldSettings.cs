/*
 * Saves and restores the field's sheep as dictionaries. DumpItems writes id, birth time, state and
 * holder id for each occupied holder, and LoadItem reads the same four keys back. LoadItems places
 * the saved sheep, then fills every empty holder with a new Normal sheep.
 */
using System;
using System.Linq;
using System.Collections;

public class NyankoFieldSettings : FieldSettings
{
	public override void LoadItems(Field field, IList items)
	{
		// itemsに指定された分読み込む
		var settings = AppSettingsManager.cachedSettings;
		foreach (IDictionary item in items)
		{
			SheepStatus status;
			string holderId;
			LoadItem(item, out status, out holderId);
			// First throws if no holder has the saved id.
			field.PlaceItemAt(status, field.itemHolders.First(h => h.id == holderId));
		}
		
		//========================================
		// たりないものを埋める
		//========================================
		
		while (true)
		{
			// 埋まっていないFieldItemHolderを取得
			FieldItemHolder holder = field.itemHolders.FirstOrDefault(h => h.isEmpty);
			
			// 空いているholderがなかったら終了
			if (holder)
			{
				// FieldItemHolderにNormalItemを配置する
				var metadata = settings.fieldItems["Normal"];
				// New sheep are born now and start Woolly; the loop ends only if PlaceItemAt
				// leaves the holder non-empty.
				var status = CreateStatus(metadata, DateTime.UtcNow);
				field.PlaceItemAt(status, holder);
			}
			else
			{
				break; // break from while
			}
		}
	}
	
	public override IList DumpItems(Field field)
	{
		var items = new ArrayList();
		foreach (var holder in field.itemHolders)
		{
			var item = holder.item;
			if (item != null)
			{
				// SheepStatusをdumpする
				var status = (SheepStatus)item.status;
				var dic = new Hashtable();
				dic["id"] = item.metadata.id;
				// Stored with DateTime.ToBinary so LoadItem can rebuild it with FromBinary.
				dic["birthtime"] = status.birthtime.ToBinary();
				dic["state"] = status.state.ToString();
				dic["holder"] = holder.id;
				items.Add(dic);
			}
		}
		return items;
	}
	
	public override FieldItemStatus CreateStatus(FieldItemMetadata metadata, DateTime birthtime)
	{
		var status = new SheepStatus();
		status.metadata = metadata;
		status.birthtime = birthtime;
		status.state = SheepState.Woolly;
		return status;
	}
	
	public void LoadItem(IDictionary item, out SheepStatus status, out string holderId)
	{
		var settings = AppSettingsManager.cachedSettings;
		status = new SheepStatus();
		status.metadata = settings.fieldItems[Convert.ToString(item["id"])];
		status.birthtime = DateTime.FromBinary(Convert.ToInt64(item["birthtime"]));
		// Enum.Parse reads back the name written by state.ToString() in DumpItems.
		status.state = (SheepState)Enum.Parse(typeof(SheepState), Convert.ToString(item["state"]));
		holderId = Convert.ToString(item["holder"]);
	}
}
