using System.Linq;
using UnityEngine;

// Runs the tutorial: its child objects carry the phases (ITutorialPhase, IState) and are the states
// of its StateManager; the saved ITutorialData.progress is the order of the phase reached, 100
// once the tutorial is finished.
public class TutorialManager : MonoBehaviour
{
    public static readonly ComponentFinderWithTag<TutorialManager> finder = new ComponentFinderWithTag<TutorialManager>("TutorialManager");

    private const int finishedProgress = 100;

    // The empty state entered once the tutorial is finished.
    private const string NoPhase = "No Phase";

    private StateManager _stateManager;

    private static ITutorialData tutorialData { get { return DataFinder.Cached<ITutorialData>(); } }

    // Enters the first phase at or after the saved progress, or goes Home when none is left.
    public void StartTutorial()
    {
        if (!EnterPhase(tutorialData.progress))
            ScreenManager.finder.cached.GoTo(ScreenName.Home);
    }

    // Leaves the current phase for the first one at or after order, saving it as the progress;
    // past the last phase the tutorial is finished.
    public void GoToPhase(int order)
    {
        var phase = FindPhase(order);
        tutorialData.progress = phase != null ? phase.order : finishedProgress;
        SaveManager.finder.cached.Save();
        EnterPhase(order);
    }

    private void Awake()
    {
        _stateManager = gameObject.AddComponent<StateManager>();
        new GameObject(NoPhase).transform.parent = transform;
    }

    private ITutorialPhase FindPhase(int order)
    {
        return GetComponentsInChildren(typeof(ITutorialPhase), true)
            .Cast<ITutorialPhase>()
            .OrderBy(p => p.order)
            .FirstOrDefault(p => p.order >= order);
    }

    private bool EnterPhase(int order)
    {
        var phase = FindPhase(order);
        _stateManager.ChangeState(phase != null ? ((Component)phase).gameObject.name : NoPhase);
        return phase != null;
    }
}
