/*
 * One grid cell: shows a character's idle sprite and name, and raises clicked when tapped. Show
 * must run before a click, since the tracking call reads _character.
 */
using System;
using UnityEngine;

public class CharacterCollectionViewItem : MonoBehaviour
{
	public UISprite characterSprite;
	public UILabel nameLabel;
	
	/// <summary>
	/// Filled by MakeIdleSprite through ref and run on destroy to release what the sprite set up.
	/// </summary>
	private Action _cleanIdleSprite;
	private CharacterMetadata _character;
	
	public event EventHandler clicked;
	
	public CharacterMetadata character
	{
		get { return _character; }
	}
	
	public void Show(CharacterMetadata character)
	{
		_character = character;
		var data = DataFinder.Cached<ICharacterData>();
		bool unlocked = data.IsCharacterUnlocked(character.id);
		
		// Locked characters are drawn with the flag set to true.
		CharacterAtlases.MakeIdleSprite(characterSprite, _character.id, !unlocked, ref _cleanIdleSprite);
		
		// Locked characters show a shared localized placeholder name instead of their own.
		nameLabel.text = unlocked ? Localization.Get(_character.shortDisplayNameLocalizationKey) : Localization.Get("COLLECTION_LOCKED_NAME");
	}
	
	protected virtual void OnClicked(EventArgs e)
	{
		if(clicked != null) clicked(this, e);
	}
	
	private void OnClick()
	{
		GA.TrackEvent("CollectionView", "ItemClicked", _character.id, 0);
		OnClicked(EventArgs.Empty);
	}
	
	private void OnDestroy()
	{
		if(_cleanIdleSprite != null) _cleanIdleSprite();
	}
}
