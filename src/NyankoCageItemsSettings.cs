/*
 * Default item IDs: 'Cat' for backgrounds, 'DEFAULT' for ball, tower and litterbox, and the base
 * class's choice otherwise.
 */
using UnityEngine;

public class NyankoCageItemsSettings : CageItemsSettings
{
	public override string DefaultId(string type)
	{
		if (type == backgroundType)
		{
			// 本来はキャラ番号込みのIDだが
			return "Cat";
		}
		else if (type == "Ball" || type == "Tower" || type == "Litterbox")
		{
			return "DEFAULT";
		}
		return base.DefaultId(type);
	}
}
