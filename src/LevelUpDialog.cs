/*
 * Show stores the character and message type, builds the idle sprite and fills the message from a
 * localized format; destroying the dialog runs the sprite cleanup that MakeIdleSprite handed back.
 */
using System;
using UnityEngine;

// Shows the character with a level-up message (the new level) or an evolution message (the new
// character's name).
public class LevelUpDialog : MonoBehaviour
{
    public UISprite characterSprite;
    public UILabel messageLabel;

    /// <summary>
    /// Set through ref by MakeIdleSprite; null until Show runs.
    /// </summary>
    private Action _cleanIdleSprite;

    public Dialog dialog { get { return GetComponent<Dialog>(); } }

    public CharacterMetadata character { get; private set; }

    public LevelUpMessageType messageType { get; private set; }

    public void Show(CharacterMetadata character, LevelUpMessageType messageType)
    {
        this.character = character;
        this.messageType = messageType;

        CharacterAtlases.MakeIdleSprite(characterSprite, character.id, false, ref _cleanIdleSprite);

        // The level comes from ILevelData when Show runs, not from the caller.
        if (messageType == LevelUpMessageType.LevelUp)
            messageLabel.text = string.Format(Localization.Get("LEVEL_UP_MESSAGE"), DataFinder.Cached<ILevelData>().level);
        else
            messageLabel.text = string.Format(Localization.Get("EVOLUTION_MESSAGE"), Localization.Get(character.fullDisplayNameLocalizationKey));
    }

    private void OnDestroy()
    {
        if (_cleanIdleSprite != null)
            _cleanIdleSprite();
    }
}
