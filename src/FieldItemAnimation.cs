/*
 * Serializable pairing of a name with an atlas animation, looked up by name.
 */
using System;

[Serializable]
public class FieldItemAnimation
{
	public string name;

	public AnimationOnAtlas animation;
}
