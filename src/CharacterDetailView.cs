/*
 * Detail screen for one character. Awake builds an optional evolution-requirements view and
 * collects the SNS buttons. Show then sets the sprite, animation, texts and share buttons for the
 * character. Unlocked characters get animation, real texts and active share buttons; locked ones
 * get "???" and hidden buttons.
 */
using System;
using UnityEngine;

public class CharacterDetailView : MonoBehaviour
{
	public UISprite hamsterSprite;
	public UILabel hamsterNameLabel;
	public UILabel hamsterDescriptionLabel;
	public UILabel shareLabel;
	public Transform evolutionRequirementsViewLocator;
	
	/// <summary>
	/// Null when no prefab exists at the configured path; Show skips it then.
	/// </summary>
	private IEvolutionRequirementsView _evolutionRequirementsView;
	private SNSButton[] _snsButtons;
	/// <summary>
	/// Filled by MakeIdleSprite through ref and run in OnDestroy.
	/// </summary>
	private Action _cleanIdleSprite;
	
	public void Back()
	{
		ScreenManager.finder.cached.GoToLastView();
	}
	
	public void Show(CharacterMetadata character)
	{
		var data = DataFinder.Cached<ICharacterData>();
		bool unlocked = data.IsCharacterUnlocked(character.id);
		
		CharacterAtlases.MakeIdleSprite(hamsterSprite, character.id, !unlocked, ref _cleanIdleSprite);
		if(unlocked) {
			var animator = hamsterSprite.GetComponent<CharacterAnimator>();
			animator.character = character;
			// Only unlocked characters get animator setup and sprite animation; locked ones have
			// animation disabled.
			animator.PlayAnimation("Idle", 1);
			
			var animation = hamsterSprite.GetComponent<UISpriteAnimation>();
			animation.enabled = true;
		} else {
			var animation = hamsterSprite.GetComponent<UISpriteAnimation>();
			animation.enabled = false;
		}
		
		hamsterNameLabel.text = unlocked ? Localization.Get(character.fullDisplayNameLocalizationKey) : "???";
		hamsterDescriptionLabel.text = unlocked ? Localization.Get(character.descriptionLocalizationKey) : "???";
		shareLabel.enabled = unlocked;
		
		if(_evolutionRequirementsView != null) {
			_evolutionRequirementsView.Show(character);
		}
		
		foreach(var button in _snsButtons) {
			if(button != null) {
				if(unlocked) {
					button.gameObject.SetActive(true);
					button.texture = CharacterSNSTextures.GetTexture(character);
					button.message = Localization.Get("DETAIL_VIEW_SNS_MESSAGE");
				} else {
					button.gameObject.SetActive(false);
					// Cleared so a hidden button keeps no texture or message from an earlier
					// character.
					button.texture = null;
					button.message = string.Empty;
				}
			}
		}
	}
	
	private void Awake()
	{
		_evolutionRequirementsView = CreateEvolutionRequirementsView();
		// Found once; buttons added later as children are not included.
		_snsButtons = GetComponentsInChildren<SNSButton>();
	}
	
	private void OnDestroy()
	{
		if(_cleanIdleSprite != null) _cleanIdleSprite();
	}
	
	private IEvolutionRequirementsView CreateEvolutionRequirementsView()
	{
		string prefabPath = AppSettingsManager.cachedSettings.assetPathsSettings.evolutionRequirementsView;
		var prefab = Resources.Load(prefabPath, typeof(GameObject));
		if(prefab) {
			var view = (GameObject)Instantiate(prefab);		
			view.transform.parent = evolutionRequirementsViewLocator;
			view.transform.localPosition = Vector3.zero;
			view.transform.localScale = Vector3.one;
			// Looked up by type, so the view's root object must carry a component with that
			// interface.
			return (IEvolutionRequirementsView)view.GetComponent(typeof(IEvolutionRequirementsView));
		}
		return null;
	}
}
