/*
 * A grid slot at x, y holding at most one FieldItem; empty when item is null.
 */
using UnityEngine;

public class FieldItemHolder : MonoBehaviour
{
	public string id;

	public int relativeDepth;

	public FieldItem item;

	public int x;

	public int y;

	public bool isEmpty
	{
		get
		{
			return item == null;
		}
	}
}
