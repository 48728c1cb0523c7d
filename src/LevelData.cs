using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// Level (from 1) and experience, kept in the save data under "level".
/// </summary>
public class LevelData : MonoBehaviour, ILevelData
{
	public int level
	{
		get { return Convert.ToInt32(data.Fetch("level", () => 1)); }
		set { data["level"] = value; }
	}

	public int exp
	{
		get { return Convert.ToInt32(data.Fetch("exp", () => 0)); }
		set { data["exp"] = value; }
	}

	IDictionary data
	{
		get { return (IDictionary)SaveManager.finder.cached.storage.game.SetDefault("level", () => new Hashtable()); }
	}
}
