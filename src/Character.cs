/*
 * Scene character that holds its animation, walk, flip and squash components. In Awake it adds an
 * AI component whose class name comes from the app settings, and it exposes that component through
 * ICharacterAI.
 */
using UnityEngine;

public class Character : MonoBehaviour {

	public LevelManager levelManager;
	public CharacterAnimator animator;
	public CharacterWalk walk;
	public CharacterFlip flip;
	public Squasher squasher;

	public static readonly ComponentFinderWithTag<Character> finder = new ComponentFinderWithTag<Character>("Character");

	ICharacterAI _ai;
	public ICharacterAI ai { get { return _ai; } }

	void Awake() {
		AddAI();
	}

	void AddAI() {
		var ai = gameObject.AddComponent(AppSettingsManager.cachedSettings.characterAIClassName);
		_ai = ai.GetComponent(typeof(ICharacterAI)) as ICharacterAI;
	}
}
