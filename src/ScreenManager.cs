/*
 * Turns each prefab under Resources/Screens into a screen state and switches between them by name.
 * Awake adds a StateManager, gives it one empty child object with a ScreenState for each prefab,
 * named after that prefab, enters "Boot", and unloads unused assets after every state change. The
 * GoTo helpers map fixed names to screens, and other code reaches this manager through the
 * tag-based finder.
 */
using UnityEngine;
using System.Linq;

public class ScreenManager : MonoBehaviour
{
    public static readonly ComponentFinderWithTag<ScreenManager> finder = new ComponentFinderWithTag<ScreenManager>("ScreenManager");

    private StateManager _stateManager;

    public StateManager stateManager
    {
        get
        {
            return _stateManager;
        }
    }

    public ScreenState GetState(string screenName)
    {
        return _stateManager.GetState(screenName).GetComponent<ScreenState>();
    }

    public ScreenState GoTo(string view)
    {
        // A falsy result from ChangeState yields null here instead of a ScreenState.
        GameObject screen = _stateManager.ChangeState(view);
        if (screen)
        {
            return screen.GetComponent<ScreenState>();
        }

        return null;
    }

    public void GoToLastView()
    {
        GoTo(_stateManager.lastStateName);
    }

    public void GoToCage()
    {
        GoTo("Home");
    }

    public void GoToField()
    {
        GoTo("Field");
    }

    public void GoToShop()
    {
        GoTo("Shop");
    }

    public void GoToCageItems()
    {
        GoTo("CageItems");
    }

    public void GoToCageBackgrounds()
    {
        GoTo("CageBackgrounds");
    }

    public void GoToFlowerFoods()
    {
        GoTo("PurchasableItems");
    }

    public void GoToHamsterCollectionView()
    {
        GoTo("CharacterCollection");
    }

    public void GoToHamsterDetail()
    {
        GoTo("CharacterDetail");
    }

    public void GoToConfig()
    {
        GoTo("Config");
    }

    private void Awake()
    {
        _stateManager = gameObject.AddComponent<StateManager>();
        _stateManager.states = Resources.LoadAll("Screens", typeof(GameObject)).Select(scr =>
        {
            // The object is named after the prefab because ScreenState loads Screens/<name> when
            // it is entered.
            var state = new GameObject(scr.name);
            state.AddComponent<ScreenState>();
            state.transform.parent = transform;
            state.transform.localScale = Vector3.one;
            return state;
        }).ToArray();
        // Subscribed before the first ChangeState, so any event raised for the Boot change reaches
        // the handler.
        _stateManager.stateChanged += OnStateChanged;
        _stateManager.ChangeState("Boot");
    }

    private void OnStateChanged(object sender, StateChangedEventArgs e)
    {
        Resources.UnloadUnusedAssets();
    }
}
