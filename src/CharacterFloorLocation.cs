/*
 * Stores a single public integer for the character's floor, set from the Inspector or by other
 * scripts; no logic runs here.
 */
using UnityEngine;

public class CharacterFloorLocation : MonoBehaviour
{
	//================================================================================
	// Variables(Serialized)
	//================================================================================
	/// <summary>
	/// 現在登れる高さの床どれか。
	/// 塔がTowerLv.2になるなどして初めて登れるようになる高さの床は含まない。
	/// 塔がとりうる高さの床のうち登れない床はすべて-1とする。
	/// </summary>
	public int current;
}
