/*
 * Persists the fun count and last clean time in a 'fun' table inside the saved game dictionary,
 * created on first access; values pass through Convert because reloaded JSON numbers may come back
 * as other numeric types.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class FunData : MonoBehaviour, IFunData
{
	//================================================================================
	// Properties
	//================================================================================
	public DateTime? lastCleanTime
	{
		get
		{
			long ticks = Convert.ToInt64(fun.SetDefault("last_clean_time", () => -1)); // JSON用のlongキャスト
			if (ticks == -1)
				return null;
			else
				return DateTime.FromBinary(ticks);
		}
		// Null is stored as -1, which the getter turns back into null.
		set { fun["last_clean_time"] = value == null ? -1L : value.Value.ToBinary(); }
	}
	
	public int funCount
	{
		get { return Convert.ToInt32(fun.SetDefault("count", () => 0)); } // JSON用のintキャスト
		set { fun["count"] = value; }
	}
	
	IDictionary game
	{
		get { return SaveManager.finder.cached.storage.game; }
	}
	
	IDictionary fun
	{
		get { return (IDictionary)game.SetDefault("fun", () => new Hashtable()); }
	}
}
