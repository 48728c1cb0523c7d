/*
 * Tutorial phase with order 20. On entry it forces the Field screen, locks the field back button
 * and shows a dialog. Update circles the arrow over the field while Field is shown and wool is
 * below 15. Otherwise it hides the arrow and asks for phase 25, so leaving Field also advances.
 * OnExit unlocks the back button if it still exists and closes the dialog.
 */
#pragma warning disable 0219
#pragma warning disable 0414
#pragma warning disable 0649
#pragma warning disable 0168
#pragma warning disable 0067

using System.Collections;
using UnityEngine;

public class TutorialHarvestWoolPhase : MonoBehaviour, IState, ITutorialPhase
{
    // MARK: - ITutorialPhase
    
    public int order { get { return 20; } }
    
    
    // MARK: - IState
    
    public void OnEnter(Hashtable parameters)
    {
        if (screenManager.stateManager.currentStateName != "Field")
            screenManager.GoTo("Field");
        
        _backButton.cached.Lock();
        
        _dialog = DialogManager.finder.cached.ShowDialog<TutorialDialog>();
        _dialog.message.key = "TUTORIAL_HARVEST_WOOL";
    }
    
    public void OnExit()
    {
        // The back button may be gone after leaving Field, so it is looked up without error
        // reporting.
        var backButton = _backButton.Cached(noErrorReporting: true);
        
        if (backButton)
            backButton.Unlock();
        
        if (_dialog)
            _dialog.dialog.Close(animation: false);
    }
    
    void Update()
    {
        // Both conditions must hold to keep guiding; e.g. 14 wool on Field keeps the arrow
        // circling, 15 ends it.
        if (screenManager.stateManager.currentStateName == "Field" && countableItemsData.Wool().count < 15)
        {
            // Clockwise orbit of radius 300, one full turn every 4 s.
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
            tutorialArrow.Hide();
            // GoToPhase is requested on every frame that reaches this branch while the phase is
            // still active.
            TutorialManager.finder.cached.GoToPhase(25);
        }
    }
    
    
    // MARK: - Private
    
    static readonly ComponentFinderWithTag<FieldBackButton> _backButton = new ComponentFinderWithTag<FieldBackButton>("FieldBackButton");
    static ScreenManager screenManager { get { return ScreenManager.finder.cached; } }
    static TutorialArrow tutorialArrow { get { return TutorialArrow.finder.cached; } }
    ICountableItemsData countableItemsData { get { return DataFinder.Cached<ICountableItemsData>(); } }
    
    TutorialDialog _dialog;
}
