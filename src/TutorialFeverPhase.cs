/*
 * Tutorial phase with order 25 that teaches fever. On entry it forces the Field screen, makes sure
 * at least one booster is owned and records that count, locks the field back button, listens for
 * the end of a fever and shows a dialog. Update points at the flower food button until a booster
 * is spent, circles the arrow over the field while a fever runs, and otherwise hides it. The end
 * of the fever moves the tutorial to phase 30.
 */
#pragma warning disable 0219
#pragma warning disable 0414
#pragma warning disable 0649
#pragma warning disable 0168
#pragma warning disable 0067

using System;
using System.Collections;
using UnityEngine;

public class TutorialFeverPhase : MonoBehaviour, IState, ITutorialPhase
{
    // MARK: - ITutorialPhase
    
    public int order { get { return 25; } }
    
    
    // MARK: - IState
    
    public void OnEnter(Hashtable parameters)
    {
        if (screenManager.stateManager.currentStateName != "Field")
            screenManager.GoTo("Field");
        
        var boosterItem = countableItemsData.Booster();
        
        // Grants exactly one booster when none is left, e.g. 0 becomes 1, while 3 stays 3.
        if (boosterItem.count <= 0)
            boosterItem.Acquire(1);
        
        // Baseline for Update: once a booster is used, the count drops below it and the arrow
        // stops pointing at the button.
        _initialBoosters = boosterItem.count;
        
        _backButton.cached.Lock();
        
        FeverManager.finder.cached.feverFinished += OnFeverFinished;
        
        _dialog = DialogManager.finder.cached.ShowDialog<TutorialDialog>();
        _dialog.message.key = "TUTORIAL_FEVER";
    }
    
    public void OnExit()
    {
        // The manager and the back button may already be gone on exit, so they are looked up
        // without error reporting and skipped when missing.
        var feverMananger = FeverManager.finder.Cached(noErrorReporting: true);
        
        if (feverMananger)
            feverMananger.feverFinished -= OnFeverFinished;
        
        var backButton = _backButton.Cached(noErrorReporting: true);
        
        if (backButton)
            backButton.Unlock();
        
        if (_dialog)
            _dialog.dialog.Close(animation: false);
    }
    
    void Update()
    {
        // The first branch needs all three conditions; a fever that has ended with the count still
        // at the baseline points back at the button.
        if (screenManager.stateManager.currentStateName == "Field" && !FeverManager.finder.cached.isRunning && countableItemsData.Booster().count >= _initialBoosters)
            tutorialArrow.ShowWithSnap("FlowerFoodButton");
        else if (screenManager.stateManager.currentStateName == "Field" && FeverManager.finder.cached.isRunning)
        {
            // Time × -90 degrees makes the arrow orbit clockwise at radius 300, one turn every 4
            // s; at 1 s the offset is (0, -300).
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
            tutorialArrow.Hide();
    }
    
    
    // MARK: - Private
    
    static readonly ComponentFinderWithTag<FieldBackButton> _backButton = new ComponentFinderWithTag<FieldBackButton>("FieldBackButton");
    static ScreenManager screenManager { get { return ScreenManager.finder.cached; } }
    static TutorialArrow tutorialArrow { get { return TutorialArrow.finder.cached; } }
    ICountableItemsData countableItemsData { get { return DataFinder.Cached<ICountableItemsData>(); } }
    
    int _initialBoosters;
    TutorialDialog _dialog;
    
    void OnFeverFinished(object sender, EventArgs e)
    {
        // Detaching before the phase change keeps a second fever end from calling GoToPhase again;
        // the detach in OnExit then has nothing to remove.
        FeverManager.finder.cached.feverFinished -= OnFeverFinished;
        TutorialManager.finder.cached.GoToPhase(30);
    }
}
