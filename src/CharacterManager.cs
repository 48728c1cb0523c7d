/*
 * Switches the current character. It records whether the character was locked, unlocks it, stores
 * it as current and saves, then refreshes the idle animation if Home is showing. current looks the
 * stored id up in the settings' dictionary, so an unknown id throws KeyNotFoundException.
 */
using UnityEngine;

public class CharacterManager : MonoBehaviour {

	public static readonly ComponentFinderWithTag<CharacterManager> finder = new ComponentFinderWithTag<CharacterManager>("CharacterManager");

	ICharacterData characterData { get { return DataFinder.Cached<ICharacterData>(); } }

	bool _isCurrentCharacterNew;
	public bool isCurrentCharacterNew { get { return _isCurrentCharacterNew; } }

	public CharacterMetadata current { get { return AppSettingsManager.cachedSettings.characters[characterData.current]; } }

	public void ChangeCharacter(string characterId) {
		// This must be read before UnlockCharacter; otherwise every character would count as not
		// new.
		_isCurrentCharacterNew = !characterData.IsCharacterUnlocked(characterId);
		characterData.UnlockCharacter(characterId);

		characterData.current = characterId;
		SaveManager.finder.cached.Save();

		var screenManager = ScreenManager.finder.cached;
		if (screenManager.stateManager.currentStateName == ScreenName.Home) {
			var character = Character.finder.cached;
			character.animator.character = finder.cached.current;
			character.animator.PlayAnimation(CharacterMetadata.AnimationIdle);
		}
	}
}
