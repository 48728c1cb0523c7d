/*
 * Tutorial phase with order 50 that guides placing a cage item. On entry it forces Home, tops
 * money up to 100 and saves, locks the field and collection buttons and ball touch, and shows a
 * dialog. Update follows the current screen. Until the ball slot holds "R1", the arrow leads from
 * the shop button to the cage items button to the item at grid (1, 0). After that it leads back
 * out through the cage items and shop back buttons. Back on Home, once no dialog is open and the
 * character is not "Afro", the tutorial moves to phase 60. OnExit undoes the locks.
 */
#pragma warning disable 0219
#pragma warning disable 0414
#pragma warning disable 0649
#pragma warning disable 0168
#pragma warning disable 0067

using System.Collections;
using System.Linq;
using UnityEngine;

public class TutorialPlaceCageItemPhase : MonoBehaviour, IState, ITutorialPhase
{
    // MARK: - ITutorialPhase
    
    public int order { get { return 50; } }
    
    
    // MARK: - IState
    
    public void OnEnter(Hashtable parameters)
    {
        if (screenManager.stateManager.currentStateName != "Home")
            screenManager.GoTo("Home");
        
        var moneyItem = DataFinder.Cached<ICountableItemsData>().Money();
        
        // Same top-up as the field phase: e.g. 30 money receives 70, reaching exactly 100.
        if (moneyItem.count < 100)
            moneyItem.Acquire(100 - moneyItem.count);
        
        SaveManager.finder.cached.Save();  // Prevent to lose data on fail to connect.
        
        TutorialHelper.fieldButton.cached.ChangeState("Locked");
        TutorialHelper.collectionButton.cached.ChangeState("Locked");
        
        // Keyed on this phase; OnExit's Unlock(this) releases it.
        Ball.finder.cached.touchLocker.Lock(this);
        
        _dialog = DialogManager.finder.cached.ShowDialog<TutorialDialog>();
        _dialog.message.key = "TUTORIAL_PLACE_CAGE_ITEM";
    }
    
    public void OnExit()
    {
        // Ball is looked up with error reporting here, so it is expected to exist at exit.
        Ball.finder.cached.touchLocker.Unlock(this);
        
        TutorialHelper.fieldButton.cached.ChangeState("Unlocked");
        TutorialHelper.collectionButton.cached.ChangeState("Unlocked");
        // The shop's buttons are gone once the shop screen has closed, so both are looked up
        // without error reporting.
        var shopPurchasableItemsButton = TutorialHelper.shopPurchasableItemsButton.Cached(noErrorReporting: true);
        // Skipped when the button has already been destroyed with the shop screen.
        if (shopPurchasableItemsButton)
            shopPurchasableItemsButton.ChangeState("Unlocked");
        
        var shopRewardItemsButton = TutorialHelper.shopRewardButton.Cached(noErrorReporting: true);
        if (shopRewardItemsButton)
            TutorialHelper.shopRewardButton.cached.ChangeState("Unlocked");
        
        if (_dialog)
            _dialog.dialog.Close(animation: false);
    }
    
    void Update()
    {
        var screenName = screenManager.stateManager.currentStateName;
        
        if (screenName == "Home")
        {
            // Advancing waits until no dialog is current, so the tutorial dialog, or any other,
            // must be closed first.
            if (characterData.current != "Afro" && cageItemsData.Ball().current == "R1" && !DialogManager.finder.cached.current)
                TutorialManager.finder.cached.GoToPhase(60);
            else if (cageItemsData.Ball().current != "R1")
                tutorialArrow.ShowWithSnap("ShopButton");
            else
                tutorialArrow.Hide();
        }
        else if (screenName == "Shop")
        {
            // The shop's own buttons are relocked every frame while Shop is shown, since they
            // exist only with that screen; the reward button may be absent.
            TutorialHelper.shopPurchasableItemsButton.cached.ChangeState("Locked");
            
            var shopRewardItemsButton = TutorialHelper.shopRewardButton.Cached(noErrorReporting: true);
            if (shopRewardItemsButton)
                shopRewardItemsButton.ChangeState("Locked");
            
            // The arrow direction depends only on whether the ball slot already holds "R1".
            if (cageItemsData.Ball().current != "R1")
                tutorialArrow.ShowWithSnap("CageItemsButton");
            else
                tutorialArrow.ShowWithSnap("ShopBackButton");
        }
        else if (screenName == "CageItems")
        {
            // The view is fetched every frame from the CageItems screen's hierarchy.
            var cageItemsView = screenManager.GetState("CageItems").screen.GetComponentInChildren<CageItemsView>();
            
            if (cageItemsData.Ball().current != "R1")
            {
                // FirstOrDefault gives null when no item sits at that cell, and the Unity bool
                // check then skips pointing.
                var selectedItem = cageItemsView.items.FirstOrDefault(item => item.x == 1 && item.y == 0);
                
                if (selectedItem)
                    tutorialArrow.ShowWithSnap(selectedItem.transform);
            }
            else
            {
                tutorialArrow.ShowWithSnap("CageItemsBackButton");
                
                // Once "R1" is current, the collider of the item at (0, 0) is switched off so it
                // cannot be tapped any more.
                var selectedItem = cageItemsView.items.FirstOrDefault(item => item.x == 0 && item.y == 0);
                
                if (selectedItem)
                    selectedItem.frameSprite.collider.enabled = false;
            }
        }
        else
            tutorialArrow.Hide();
    }
    
    
    // MARK: - Private
    
    static ScreenManager screenManager { get { return ScreenManager.finder.cached; } }
    static TutorialArrow tutorialArrow { get { return TutorialArrow.finder.cached; } }
    static ICharacterData characterData { get { return DataFinder.Cached<ICharacterData>(); } }
    static ICageItemsData cageItemsData { get { return DataFinder.Cached<ICageItemsData>(); } }
    
    TutorialDialog _dialog;
}
