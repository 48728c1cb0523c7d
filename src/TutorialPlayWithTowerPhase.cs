/*
 * Tutorial phase with order 45 that guides the character up the tower. On entry it resets the
 * highest floor reached, forces Home, and locks the field, shop and collection buttons and ball
 * touch. Update reads the character's floor each frame and keeps the maximum. The arrow points at
 * the tower until floor 2 is reached and at the jump point while on floor 2. Once the character is
 * off floor 2 after reaching it, phase 50 is scheduled for 1 s later and Update stops.
 */
#pragma warning disable 0219
#pragma warning disable 0414
#pragma warning disable 0649
#pragma warning disable 0168
#pragma warning disable 0067

using System.Collections;
using System.Linq;
using UnityEngine;

public class TutorialPlayWithTowerPhase : MonoBehaviour, IState, ITutorialPhase
{
    // MARK: - ITutorialPhase
    
    public int order { get { return 45; } }
    
    
    // MARK: - IState
    
    public void OnEnter(Hashtable parameters)
    {
        // Reset on each entry so that floors reached during an earlier visit don't count.
        _maxFloorLocation = 0;
        
        if (screenManager.stateManager.currentStateName != "Home")
            screenManager.GoTo("Home");
        
        TutorialHelper.fieldButton.cached.ChangeState("Locked");
        TutorialHelper.shopButton.cached.ChangeState("Locked");
        TutorialHelper.collectionButton.cached.ChangeState("Locked");
        
        Ball.finder.cached.touchLocker.Lock(this);
    }
    
    public void OnExit()
    {
        Ball.finder.cached.touchLocker.Unlock(this);
        
        TutorialHelper.fieldButton.cached.ChangeState("Unlocked");
        TutorialHelper.shopButton.cached.ChangeState("Unlocked");
        TutorialHelper.collectionButton.cached.ChangeState("Unlocked");
        
        _scheduler.CancelAllEvents();
    }
    
    
    // MARK: - MonoBehaviour
    
    void Awake()
    {
        _scheduler = gameObject.AddComponent<EventScheduler>();
    }
    
    void Update()
    {
        var floorLocation = Character.finder.cached.GetComponent<CharacterFloorLocation>().current;
        // The running maximum tells first arrival apart from having left floor 2; e.g. floors 0,
        // 2, 1 give max 2 with current 1, which reaches the final branch.
        _maxFloorLocation = Mathf.Max(_maxFloorLocation, floorLocation);
        
        // A jump straight to floor 3 also skips ahead, since the max is then 3.
        if (floorLocation != 2 && _maxFloorLocation < 2)
            tutorialArrow.ShowWithSnap("TowerCollider2");
        else if (floorLocation == 2)
            tutorialArrow.ShowWithSnap("JumpPoint");
        else
        {
            tutorialArrow.Hide();
            
            _scheduler.ScheduleEvent(() => TutorialManager.finder.cached.GoToPhase(50), 1.0f);
            // Without this, the final branch would schedule another phase change every frame; the
            // scheduler is a separate component, so the 1 s event still fires.
            enabled = false;  // Stop sending messages.
        }
    }
    
    
    // MARK: - Private
    
    static ScreenManager screenManager { get { return ScreenManager.finder.cached; } }
    static TutorialArrow tutorialArrow { get { return TutorialArrow.finder.cached; } }
    static LevelUpDialogManager levelUpDialogManager { get { return LevelUpDialogManager.finder.cached; } }
    static ICountableItemsData countableItemsData { get { return DataFinder.Cached<ICountableItemsData>(); } }
    
    EventScheduler _scheduler;
    int _maxFloorLocation;
}
