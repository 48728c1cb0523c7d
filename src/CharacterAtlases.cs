/*
 * Loads per-character atlases from Resources, and sets a UI sprite to a character's first idle
 * frame, optionally drawn as a gray shadow.
 */
using System;
using UnityEngine;

public static class CharacterAtlases {

	public static UIAtlas LoadAtlas(string characterId, string atlasName) {
		var path = string.Format("Character Atlases/{0}/{1}/{1}", characterId, atlasName);
		return Resources.Load(path, typeof(UIAtlas)) as UIAtlas;
	}

	/// <summary>
	/// The ref callback undoes the previous setup before the new one and is then replaced with a
	/// cleanup for this setup. Each cleanup runs at most once.
	/// </summary>
	public static void MakeIdleSprite(UISprite sprite, string characterId, bool isShadow, ref Action clean) {
		if (clean != null) {
			clean();
			clean = null;
		}

		string animName = "Idle1";
		UIAtlas atlas = LoadAtlas(characterId, characterId + "_" + animName);
		if (isShadow) {
			// The shadow works on a cloned atlas, so swapping the material leaves the shared atlas
			// untouched. Clean destroys both the clone and its material.
			atlas = (UIAtlas)UnityEngine.Object.Instantiate(atlas);
			var shadowMaterial = new Material(Shader.Find("Custom/Shadow"));
			shadowMaterial.color = new Color(0.4f, 0.4f, 0.4f);
			shadowMaterial.mainTexture = atlas.texture;
			atlas.spriteMaterial = shadowMaterial;
		}
		string spriteName = string.Format("{0}_{1}_1", characterId, animName);

		sprite.atlas = atlas;
		sprite.spriteName = spriteName;
		sprite.MakePixelPerfect();

		bool cleaned = false;
		clean = () => {
			if (cleaned) {
				return;
			}
			if (isShadow && atlas) {
				UnityEngine.Object.Destroy(atlas.spriteMaterial);
				UnityEngine.Object.Destroy(atlas.gameObject);
			}
			sprite.atlas = null;
			cleaned = true;
		};
	}
}
