/*
 * Tutorial phase with order 60. On entry it forces the Home screen, sets the ball cage item to
 * "R1", saves, locks the field, shop and collection buttons, shows the first dialog and starts
 * listening for screen changes. While Home is shown and the current character is not "Afro",
 * Update points the arrow at the ball. A return from CharacterDetail to Home opens a second dialog
 * whose closing moves to phase 90. OnExit detaches the listener, unlocks the buttons, cancels
 * scheduled events and closes the dialog.
 */
#pragma warning disable 0219
#pragma warning disable 0414
#pragma warning disable 0649
#pragma warning disable 0168
#pragma warning disable 0067

using System.Collections;
using System.Linq;
using UnityEngine;

public class TutorialEvolutionPhase : MonoBehaviour, IState, ITutorialPhase
{
    // MARK: - ITutorialPhase
    
    public int order { get { return 60; } }
    
    
    // MARK: - IState
    
    public void OnEnter(Hashtable parameters)
    {
        if (screenManager.stateManager.currentStateName != "Home")
            screenManager.GoTo("Home");
        
        // Puts the ball slot on "R1", the state that the order-50 phase waits for before moving
        // here, so this phase holds even when entered directly.
        NyankoCageItems.Ball(cageItemsData).current = "R1";
        
        // Runs after the ball change above, so the saved data includes it.
        SaveManager.finder.cached.Save();  // Prevent to lose data on fail to connect.
        
        TutorialHelper.fieldButton.cached.ChangeState("Locked");
        TutorialHelper.shopButton.cached.ChangeState("Locked");
        TutorialHelper.collectionButton.cached.ChangeState("Locked");
        
        _dialog = DialogManager.finder.cached.ShowDialog<TutorialDialog>();
        _dialog.message.key = "TUTORIAL_EVOLUTION";
        
        // The listener stays attached until OnExit and can fire on any screen change in between.
        ScreenManager.finder.cached.stateManager.stateChanged += OnScreenChanged;
    }
    
    public void OnExit()
    {
        // Detaching first keeps a later screen change from reopening a dialog once the phase has
        // ended.
        ScreenManager.finder.cached.stateManager.stateChanged -= OnScreenChanged;
        
        TutorialHelper.fieldButton.cached.ChangeState("Unlocked");
        TutorialHelper.shopButton.cached.ChangeState("Unlocked");
        TutorialHelper.collectionButton.cached.ChangeState("Unlocked");
        
        _scheduler.CancelAllEvents();
        
        // Unity's bool check is false once the dialog object has been destroyed, so an
        // already-closed dialog is skipped.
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
        // The arrow sits 150 units above the ball and is hidden as soon as the current character
        // becomes "Afro" or the screen leaves Home.
        if (screenManager.stateManager.currentStateName == "Home" && DataFinder.Cached<ICharacterData>().current != "Afro")
            tutorialArrow.ShowWithSnap("Ball", Vector3.up * 150.0f);
        else
            tutorialArrow.Hide();
    }
    
    
    // MARK: - Private
    
    static ScreenManager screenManager { get { return ScreenManager.finder.cached; } }
    static TutorialArrow tutorialArrow { get { return TutorialArrow.finder.cached; } }
    static LevelUpDialogManager levelUpDialogManager { get { return LevelUpDialogManager.finder.cached; } }
    static ICageItemsData cageItemsData { get { return DataFinder.Cached<ICageItemsData>(); } }
    static ICountableItemsData countableItemsData { get { return DataFinder.Cached<ICountableItemsData>(); } }
    
    EventScheduler _scheduler;
    TutorialDialog _dialog;
    
    void OnScreenChanged(object sender, StateChangedEventArgs e)
    {
        // Only this exact transition counts; other arrivals at Home are ignored.
        if (e.from == "CharacterDetail" && e.to == "Home")
            ShowSecondDialog();
    }
    
    void ShowSecondDialog()
    {
        _dialog = DialogManager.finder.cached.ShowDialog<TutorialDialog>();
        _dialog.message.key = "TUTORIAL_EVOLUTION2";
        // Closing the second dialog, by whatever means, is what advances the tutorial to phase 90.
        _dialog.dialog.closed += (sender, e) => TutorialManager.finder.cached.GoToPhase(90);
    }
}
