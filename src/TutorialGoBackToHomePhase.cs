/*
 * Tutorial phase with order 30. On entry it forces the Field screen, listens for screen changes
 * and shows a dialog. Each frame, while wool is below 30, the field back button is held locked and
 * the arrow circles the field; at 30 or more the button is unlocked and the arrow points at it.
 * Arriving on Home moves the tutorial to phase 40.
 */
#pragma warning disable 0219
#pragma warning disable 0414
#pragma warning disable 0649
#pragma warning disable 0168
#pragma warning disable 0067

using System.Collections;
using UnityEngine;

public class TutorialGoBackToHomePhase : MonoBehaviour, IState, ITutorialPhase
{
    // MARK: - ITutorialPhase
    
    public int order { get { return 30; } }
    
    
    // MARK: - IState
    
    public void OnEnter(Hashtable parameters)
    {
        if (screenManager.stateManager.currentStateName != "Field")
            screenManager.GoTo("Field");
        
        // Attached until either the handler or OnExit removes it.
        screenManager.stateManager.stateChanged += OnScreenChanged;
        
        _dialog = DialogManager.finder.cached.ShowDialog<TutorialDialog>();
        _dialog.message.key = "TUTORIAL_GO_BACK_TO_CAGE";
    }
    
    public void OnExit()
    {
        screenManager.stateManager.stateChanged -= OnScreenChanged;
        
        // The back button may no longer exist after leaving Field, hence the lookup without error
        // reporting.
        var backButton = _backButton.Cached(noErrorReporting: true);
        
        if (backButton)
            backButton.Unlock();
        
        if (_dialog)
            _dialog.dialog.Close(animation: false);
    }
    
    void Update()
    {
        // The wool check does not look at the current screen; the lock and unlock are reapplied
        // every frame.
        if (countableItemsData.Wool().count < 30)
        {
            _backButton.cached.Lock();
            
            // Same orbit as in the fever phase: clockwise, radius 300, one turn every 4 s.
            var angle = Time.time * -90.0f * Mathf.Deg2Rad;
            tutorialArrow.ShowWithSnap(
                "Field",
                new Vector3(
                    Mathf.Cos(angle) * 300.0f,
                    Mathf.Sin(angle) * 300.0f,
                    0.0f
                )
            );
        }
        else
        {
            _backButton.cached.Unlock();
            tutorialArrow.ShowWithSnap("FieldBackButton");
        }
    }
    
    
    // MARK: - Private
    
    static readonly ComponentFinderWithTag<FieldBackButton> _backButton = new ComponentFinderWithTag<FieldBackButton>("FieldBackButton");
    static ScreenManager screenManager { get { return ScreenManager.finder.cached; } }
    static TutorialArrow tutorialArrow { get { return TutorialArrow.finder.cached; } }
    ICountableItemsData countableItemsData { get { return DataFinder.Cached<ICountableItemsData>(); } }
    
    TutorialDialog _dialog;
    
    void OnScreenChanged(object sender, StateChangedEventArgs e)
    {
        // The handler removes itself before advancing, so only the first arrival at Home triggers
        // phase 40.
        if (e.to == "Home")
        {
            ((StateManager)sender).stateChanged -= OnScreenChanged;
            TutorialManager.finder.cached.GoToPhase(40);
        }
    }
}
