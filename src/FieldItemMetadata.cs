/*
 * Asset data for one kind of field item: its product, how many it yields and its named animations.
 */
using System.Linq;
using UnityEngine;

public class FieldItemMetadata : ScriptableObject
{
	public string id;

	public float probability;

	public string productItemType;

	public int productCount;

	public FieldItemAnimation[] animations;

	public float timeToBeHarvestable = 60f;

	public AnimationOnAtlas GetAnimation(string name)
	{
		// First throws InvalidOperationException when no animation has that name.
		return animations.First((FieldItemAnimation group) => group.name == name).animation;
	}
}
