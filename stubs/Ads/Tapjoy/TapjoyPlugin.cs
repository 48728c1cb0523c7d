// Stand-in for the Tapjoy offer wall plugin (outside code, not served by any registry); logs what reaches it.
using System;
using UnityEngine;

public enum TapjoyViewType {
    FULL_SCREEN_AD
}

// Holds no points unless a test grants them with GrantPointsForTest.
public static class TapjoyPlugin {
    static int tapPoints;

    public static event Action<int> getTapPointsSucceeded;
    public static event Action<TapjoyViewType> viewOpened;
    public static event Action<TapjoyViewType> viewClosed;

    static TapjoyPlugin() {
        Host.onReset += () => {
            tapPoints = 0;
            getTapPointsSucceeded = null;
            viewOpened = viewClosed = null;
        };
    }

    public static void GrantPointsForTest(int points) {
        tapPoints += points;
        Debug.Log("[Tapjoy] test granted " + points + " points");
    }

    public static void GetTapPoints() {
        Debug.Log("[Tapjoy] get points: " + tapPoints);
        if (getTapPointsSucceeded != null) getTapPointsSucceeded(tapPoints);
    }

    public static void SpendTapPoints(int points) {
        tapPoints -= Math.Min(points, tapPoints);
        Debug.Log("[Tapjoy] spent " + points + " points");
    }

    // The offer wall opens as a full-screen view that covers the game until the player comes back (Host.Resume).
    public static void ShowOffers() {
        Debug.Log("[Tapjoy] show offers");
        if (viewOpened != null) viewOpened(TapjoyViewType.FULL_SCREEN_AD);
        Host.Cover(() => {
            Debug.Log("[Tapjoy] offers closed");
            if (viewClosed != null) viewClosed(TapjoyViewType.FULL_SCREEN_AD);
        });
    }
}
