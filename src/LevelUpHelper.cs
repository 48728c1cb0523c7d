/*
 * Shows the level-up dialog for the current character. It then asks the settings for an evolution
 * matching the current requirements. A different character is switched in and an evolution dialog
 * is queued; otherwise a hint message is queued.
 */
using UnityEngine;

public class LevelUpHelper : MonoBehaviour
{
    public void ShowLevelUpDialogAndTryEvolve()
    {
        CharacterManager characters = CharacterManager.finder.cached;
        LevelUpDialogManager dialogs = LevelUpDialogManager.finder.cached;
        AppSettings settings = AppSettingsManager.cachedSettings;

        dialogs.ShowDialog(characters.current, LevelUpMessageType.LevelUp);

        var requirements = AppSettingsManager.cachedSettings.GetEvolutionRequirements();
        CharacterMetadata evolution = settings.GetEvolution(requirements);
        // An evolution whose id equals the current character's counts as none.
        if (evolution != null && characters.current.id != evolution.id)
        {
            // 진화할 수 있으면 진화
            characters.ChangeCharacter(evolution.id);
            dialogs.QueueDialog(evolution, LevelUpMessageType.Evolution);
        }
        else
        {
            // 진화할 수 없으면 힌트 보여주기
            DialogManager.finder.cached.QueueDialog<MessageDialog>(null, hintDialog =>
            {
                hintDialog.text = Localization.Get("LEVEL_UP_HINT");
            });
        }
    }
}
