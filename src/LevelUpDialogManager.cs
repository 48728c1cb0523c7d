using System;
using UnityEngine;

// Shows level-up and evolution dialogs through the DialogManager and reports when the last one of
// a chain has closed; a chain that ends on an evolution opens the new character's detail.
public class LevelUpDialogManager : MonoBehaviour
{
    public static readonly ComponentFinderWithTag<LevelUpDialogManager> finder = new ComponentFinderWithTag<LevelUpDialogManager>("LevelUpDialogManager");

    public event EventHandler<AllLevelUpDialogsClosedEventArgs> allDialogsClosed;

    // Level-up dialogs shown or queued and not yet closed.
    private int _pending;

    public void ShowDialog(CharacterMetadata character, LevelUpMessageType messageType)
    {
        _pending++;
        Setup(DialogManager.finder.cached.ShowDialog<LevelUpDialog>(), character, messageType);
    }

    public void QueueDialog(CharacterMetadata character, LevelUpMessageType messageType)
    {
        _pending++;
        DialogManager.finder.cached.QueueDialog<LevelUpDialog>(null, dialog => Setup(dialog, character, messageType));
    }

    private void Awake()
    {
        allDialogsClosed += OnAllDialogsClosed;
    }

    private void Setup(LevelUpDialog dialog, CharacterMetadata character, LevelUpMessageType messageType)
    {
        dialog.Show(character, messageType);
        dialog.dialog.closed += (sender, e) => {
            _pending--;
            if (_pending == 0)
                allDialogsClosed(this, new AllLevelUpDialogsClosedEventArgs(dialog));
        };
    }

    private void OnAllDialogsClosed(object sender, AllLevelUpDialogsClosedEventArgs e)
    {
        if (e.lastModal.messageType == LevelUpMessageType.Evolution)
            ScreenManager.finder.cached.GoTo("CharacterDetail").screen.GetComponent<CharacterDetailView>().Show(e.lastModal.character);
    }
}
