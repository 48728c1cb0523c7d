/*
 * Data on a tab state: which item type it lists and which frame it lights.
 */
using UnityEngine;

public class CageItemsViewTabState : MonoBehaviour
{
	public string itemType;
	public int tabIndex;
}
