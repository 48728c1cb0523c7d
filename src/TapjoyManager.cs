/*
 * Keeps the player's Tapjoy points in sync with the game's money. It queries the point balance one
 * frame after start, when the app resumes, and after a full-screen Tapjoy view closes, but never
 * while that view is open. Any positive balance is spent on Tapjoy, added to Money, and saved, and
 * a message dialog reports the amount.
 */
using UnityEngine;
using System.Collections;
using UniRx;

public class TapjoyManager : MonoBehaviour {

    public static readonly ComponentFinderWithTag<TapjoyManager> finder = new ComponentFinderWithTag<TapjoyManager>("Tapjoy");

    /// <summary>
    /// Only full-screen ad views set or clear this. Other Tapjoy view types are ignored.
    /// </summary>
    private bool _viewOpen;

    public bool isViewOpen { get { return _viewOpen; } }

    private void Awake()
    {
        TapjoyPlugin.getTapPointsSucceeded += OnGetTapPointsSucceeded;
        TapjoyPlugin.viewOpened += OnViewOpened;
        TapjoyPlugin.viewClosed += OnViewClosed;
    }

    private IEnumerator Start()
    {
        // Waits one frame after the Awake event hookup before the first query.
        yield return null;
        GetTapPoints();
    }

    private void OnApplicationPause(bool pause)
    {
        if (!pause) {
            GetTapPoints();
        }
    }

    private void OnGetTapPointsSucceeded(int points)
    {
        // A zero balance does nothing but log. For example, 250 points spends 250, adds 250 money,
        // saves, and queues "You have received 250 PP!".
        if (points > 0) {
            Debug.Log("The user has " + points + " tap points. Trying to exchange them for PP...", this);
            // The points are credited and saved locally right after SpendTapPoints is called,
            // without waiting for any result from the spend.
            TapjoyPlugin.SpendTapPoints(points);
 
            var money = DataFinder.Cached<ICountableItemsData>().Money();
            money.Acquire(points);
            SaveManager.finder.cached.Save();
        
            var dialogManager = DialogManager.finder.cached;
            dialogManager.QueueDialog<MessageDialog>(null, dialog => {
                dialog.text = string.Format("You have received {0:N0} PP!", points);
            });
        }
        else {
            Debug.Log("The user has no tap points.", this);
        }
    }

    private void OnViewOpened(TapjoyViewType viewType)
    {
        if (viewType == TapjoyViewType.FULL_SCREEN_AD) {
            _viewOpen = true;
        }
    }

    private void OnViewClosed(TapjoyViewType viewType)
    {
        if (viewType == TapjoyViewType.FULL_SCREEN_AD) {
            // The flag is cleared before GetTapPoints, otherwise the guard below would skip the
            // refresh.
            _viewOpen = false;
            var dialogManager = DialogManager.finder.cached;
            dialogManager.QueueDialog<MessageDialog>(null, dialog => {
                dialog.text = Localization.Get("TAPJOY_VIEW_CLOSE_MESSAGE");
            });
            GetTapPoints();
        }
    }

    private void GetTapPoints()
    {
        // Skips querying while a full-screen view is open; the close handler triggers the query
        // afterwards.
        if (!_viewOpen)
            TapjoyPlugin.GetTapPoints();
    }
}
