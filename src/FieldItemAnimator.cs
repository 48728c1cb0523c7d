using UnityEngine;

// Plays a field item's animations by the names its metadata gives them. The atlases are loaded from
// "Field Item Atlases/<atlasName>".
public class FieldItemAnimator : MonoBehaviour
{
	public FieldItemMetadata metadata;
	public SpriteAnimator spriteAnimator;

	public void PlayAnimation(string name, bool loop)
	{
		var anim = metadata.GetAnimation(name);
		spriteAnimator.Sprite.atlas = (UIAtlas)Resources.Load("Field Item Atlases/" + anim.atlasName, typeof(UIAtlas));
		spriteAnimator.SpriteBaseName = anim.baseName;
		spriteAnimator.PlayAnimation(anim.animationName, loop, anim.fps);
	}
}
