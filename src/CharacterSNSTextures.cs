/*
 * Loads a character's texture from Resources by number and id, and returns null when no matching
 * texture exists.
 */
using UnityEngine;

public static class CharacterSNSTextures {

	public static Texture2D GetTexture(CharacterMetadata character) {
		var path = string.Format("Character SNS Images/{0}_{1}", character.number, character.id);
		return Resources.Load(path, typeof(Texture2D)) as Texture2D;
	}
}
