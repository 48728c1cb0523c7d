using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// The shown and unlocked characters, kept in the save data under "character". The default
/// character counts as unlocked.
/// </summary>
public class CharacterData : MonoBehaviour, ICharacterData
{
	static string defaultCharacter
	{
		get { return AppSettingsManager.cachedSettings.defaultCharacter; }
	}

	public string current
	{
		get { return Convert.ToString(character.Fetch("current", () => defaultCharacter)); }
		set { character["current"] = value; }
	}

	public bool IsCharacterUnlocked(string id)
	{
		return id == defaultCharacter || unlocked.Contains(id);
	}

	public void UnlockCharacter(string id)
	{
		if (!IsCharacterUnlocked(id))
			unlocked.Add(id);
	}

	IList unlocked
	{
		get { return (IList)character.SetDefault("unlocked", () => new ArrayList()); }
	}

	IDictionary character
	{
		get { return (IDictionary)SaveManager.finder.cached.storage.game.SetDefault("character", () => new Hashtable()); }
	}
}
