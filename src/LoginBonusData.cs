using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// Login counts and the last bonus time, kept in the save data under "login_bonus".
/// </summary>
public class LoginBonusData : MonoBehaviour, ILoginBonusData
{
	public DateTime? lastUpdatedAt
	{
		get
		{
			// -1 means never; other values come from DateTime.ToBinary.
			long binary = Convert.ToInt64(data.Fetch("last_updated_at", () => -1L));
			return binary == -1 ? (DateTime?)null : DateTime.FromBinary(binary);
		}
		set { data["last_updated_at"] = value == null ? -1L : value.Value.ToBinary(); }
	}

	public int continuousLoginDays
	{
		get { return Convert.ToInt32(data.Fetch("continuous_login_days", () => 0)); }
		set { data["continuous_login_days"] = value; }
	}

	public int totalLoginDays
	{
		get { return Convert.ToInt32(data.Fetch("total_login_days", () => 0)); }
		set { data["total_login_days"] = value; }
	}

	IDictionary data
	{
		get { return (IDictionary)SaveManager.finder.cached.storage.game.SetDefault("login_bonus", () => new Hashtable()); }
	}
}
