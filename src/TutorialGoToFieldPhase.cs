/*
 * First tutorial phase, order 10. On entry it forces Home, tops money up to 100 and saves, locks
 * the shop and collection buttons and ball touch, shows a dialog and listens for screen changes.
 * While on Home the arrow points at the field button. Arriving on Field moves to phase 20, and
 * OnExit releases every lock and closes the dialog.
 */
#pragma warning disable 0219
#pragma warning disable 0414
#pragma warning disable 0649
#pragma warning disable 0168
#pragma warning disable 0067

using System.Collections;
using UnityEngine;

public class TutorialGoToFieldPhase : MonoBehaviour, IState, ITutorialPhase
{
    // MARK: - ITutorialPhase
    
    public int order { get { return 10; } }
    
    
    // MARK: - IState
    
    public void OnEnter(Hashtable parameters)
    {
        if (screenManager.stateManager.currentStateName != "Home")
            screenManager.GoTo("Home");
        
        var moneyItem = DataFinder.Cached<ICountableItemsData>().Money();
        
        // Tops money up to exactly 100, e.g. 40 gets Acquire(60); a balance of 100 or more is left
        // alone.
        if (moneyItem.count < 100)
            moneyItem.Acquire(100 - moneyItem.count);
        
        // The save comes after the money top-up so the granted money is stored.
        SaveManager.finder.cached.Save();  // Prevent to lose data on fail to connect.
        
        TutorialHelper.shopButton.cached.ChangeState("Locked");
        TutorialHelper.collectionButton.cached.ChangeState("Locked");
        
        // The phase itself is the lock key; OnExit releases it with Unlock(this).
        Ball.finder.cached.touchLocker.Lock(this);
        
        _dialog = DialogManager.finder.cached.ShowDialog<TutorialDialog>();
        _dialog.message.key = "TUTORIAL_GO_TO_FIELD";
        
        screenManager.stateManager.stateChanged += OnScreenChanged;
    }
    
    public void OnExit()
    {
        // The ball may be gone by exit time, so it is looked up without error reporting.
        var ball = Ball.finder.Cached(noErrorReporting: true);
        
        if (ball)
            ball.touchLocker.Unlock(this);
        
        screenManager.stateManager.stateChanged -= OnScreenChanged;
        
        TutorialHelper.shopButton.cached.ChangeState("Unlocked");
        TutorialHelper.collectionButton.cached.ChangeState("Unlocked");
        
        if (_dialog)
            _dialog.dialog.Close(animation: false);
    }
    
    void Update()
    {
        // Any screen other than Home hides the arrow.
        if (screenManager.stateManager.currentStateName == "Home")
            tutorialArrow.ShowWithSnap("FieldButton");
        else
            tutorialArrow.Hide();
    }
    
    
    // MARK: - Private
    
    static ScreenManager screenManager { get { return ScreenManager.finder.cached; } }
    static TutorialArrow tutorialArrow { get { return TutorialArrow.finder.cached; } }
    
    TutorialDialog _dialog;
    
    void OnScreenChanged(object sender, StateChangedEventArgs e)
    {
        // Removing the handler before GoToPhase makes only the first arrival at Field advance the
        // tutorial.
        if (e.to == "Field")
        {
            ((StateManager)sender).stateChanged -= OnScreenChanged;
            TutorialManager.finder.cached.GoToPhase(20);
        }
    }
}
