/*
 * Tutorial phase with order 40. On entry it clears any scheduled second dialog, forces Home, locks
 * the field, shop and collection buttons, records the current wool count and shows a dialog. While
 * Home is shown and wool has not dropped below that count, the arrow points at the ball. Otherwise
 * the arrow hides, ball touch is locked, and a second dialog is scheduled once for 2 s later.
 * Closing that dialog moves to phase 45.
 */
#pragma warning disable 0219
#pragma warning disable 0414
#pragma warning disable 0649
#pragma warning disable 0168
#pragma warning disable 0067

using System.Collections;
using UnityEngine;

public class TutorialPlayWithBallPhase : MonoBehaviour, IState, ITutorialPhase
{
    // MARK: - ITutorialPhase
    
    public int order { get { return 40; } }
    
    
    // MARK: - IState
    
    public void OnEnter(Hashtable parameters)
    {
        // Cleared so that each entry can schedule the second dialog again.
        _showSecondDialog = null;
        
        if (screenManager.stateManager.currentStateName != "Home")
            screenManager.GoTo("Home");
        
        TutorialHelper.fieldButton.cached.ChangeState("Locked");
        TutorialHelper.shopButton.cached.ChangeState("Locked");
        TutorialHelper.collectionButton.cached.ChangeState("Locked");
        
        // Baseline for Update: once wool falls below it, e.g. 50 on entry and 49 now, the arrow
        // phase ends.
        _initialWool = countableItemsData.Wool().count;
        
        _dialog = DialogManager.finder.cached.ShowDialog<TutorialDialog>();
        _dialog.message.key = "TUTORIAL_PLAY_WITH_BALL";
    }
    
    public void OnExit()
    {
        // Keyed on this phase, matching the Lock(this) in Update.
        Ball.finder.cached.touchLocker.Unlock(this);
        
        TutorialHelper.fieldButton.cached.ChangeState("Unlocked");
        TutorialHelper.shopButton.cached.ChangeState("Unlocked");
        TutorialHelper.collectionButton.cached.ChangeState("Unlocked");
        
        // Drops a second dialog that is still pending if the phase ends within the 2 s delay.
        _scheduler.CancelAllEvents();
        
        if (_dialog)
            _dialog.dialog.Close(animation: false);
    }
    
    
    // MARK: - MonoBehaviour
    
    void Awake()
    {
        _scheduler = gameObject.AddComponent<EventScheduler>();
    }
    
    void Update()
    {
        if (screenManager.stateManager.currentStateName == "Home" && countableItemsData.Wool().count >= _initialWool)
            tutorialArrow.ShowWithSnap("Ball", Vector3.up * 150.0f);
        else
        {
            tutorialArrow.Hide();
            // Reapplied every frame in this branch; the lock is released only in OnExit.
            Ball.finder.cached.touchLocker.Lock(this);
            
            // The null check keeps it to one scheduled dialog per entry, even though this branch
            // runs every frame.
            if (_showSecondDialog == null)
                _showSecondDialog = _scheduler.ScheduleEvent(ShowSecondDialog, 2.0f);
        }
    }
    
    
    // MARK: - Private
    
    static ScreenManager screenManager { get { return ScreenManager.finder.cached; } }
    static TutorialArrow tutorialArrow { get { return TutorialArrow.finder.cached; } }
    static LevelUpDialogManager levelUpDialogManager { get { return LevelUpDialogManager.finder.cached; } }
    static ICountableItemsData countableItemsData { get { return DataFinder.Cached<ICountableItemsData>(); } }
    
    EventScheduler _scheduler;
    TutorialDialog _dialog;
    
    int _initialWool;
    
    EventScheduler.Event _showSecondDialog;
    
    void ShowSecondDialog()
    {
        _dialog = DialogManager.finder.cached.ShowDialog<TutorialDialog>();
        _dialog.message.key = "TUTORIAL_PLAY_WITH_BALL2";
        // Closing the second dialog is what advances the tutorial to phase 45.
        _dialog.dialog.closed += (sender, e) => TutorialManager.finder.cached.GoToPhase(45);
    }
}
