using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// Tutorial progress (100 is finished), kept in the save data under "tutorial".
/// </summary>
public class TutorialData : MonoBehaviour, ITutorialData
{
	public int progress
	{
		get { return Convert.ToInt32(data.Fetch("progress", () => 0)); }
		set { data["progress"] = value; }
	}

	IDictionary data
	{
		get { return (IDictionary)SaveManager.finder.cached.storage.game.SetDefault("tutorial", () => new Hashtable()); }
	}
}
