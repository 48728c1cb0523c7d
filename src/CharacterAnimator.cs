/*
 * Plays a character animation. It picks a random clip of the requested type from the metadata,
 * points the sprite animator at that clip's atlas and base name, and starts it with the metadata's
 * loop flag.
 */
using UnityEngine;

public class CharacterAnimator : MonoBehaviour {

	public SpriteAnimator controller;
	public CharacterMetadata character;

	public SpriteAnimator spriteAnimator { get { return controller; } }

	public AnimationOnAtlas PlayAnimation(string animationType, float timeScale = 1f) {
		var anim = character.GetRandomAnimation(animationType);
		RefreshSpriteAnimator(anim);

		bool loop = character.IsLoopAnimation(animationType);
		// For example, a 12 fps clip at timeScale 1.5 plays at 18 fps, and at 0.5 it plays at 6
		// fps.
		int framePerSecond = Mathf.RoundToInt(anim.fps * timeScale);

		spriteAnimator.PlayAnimation(anim.animationName, loop, framePerSecond);

		return anim;
	}

	void RefreshSpriteAnimator(AnimationOnAtlas anim) {
		string characterId = character.id;
		if (characterId == "DEFAULT") characterId = "Normal"; // override DEFAULT to Normal

		spriteAnimator.Sprite.atlas = CharacterAtlases.LoadAtlas(characterId, anim.atlasName);
		spriteAnimator.SpriteBaseName = anim.baseName;
	}
}
