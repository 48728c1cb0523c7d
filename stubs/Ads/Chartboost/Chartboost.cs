// Stand-in for the Chartboost ad components (outside code, not served by any registry); logs what reaches them.
using System;
using UnityEngine;

public class ChartboostInterstitial : MonoBehaviour {
    public void Show() {
        Debug.Log("[Chartboost] show interstitial");
    }
}

public class ChartboostVideoCompletedEventArgs : EventArgs {
    public int reward;
    public ChartboostVideoCompletedEventArgs(int reward) { this.reward = reward; }
}

// Show displays the video, which covers the game until the player comes back (Host.Resume): then Completed, Close.
public class ChartboostVideo : MonoBehaviour {
    public event EventHandler Display;
    public event EventHandler Failed;
    public event EventHandler Close;
    public event EventHandler<ChartboostVideoCompletedEventArgs> Completed;

    public void Show() {
        Debug.Log("[Chartboost] show video");
        if (Display != null) Display(this, EventArgs.Empty);
        Host.Cover(() => {
            if (Completed != null) Completed(this, new ChartboostVideoCompletedEventArgs(0));
            if (Close != null) Close(this, EventArgs.Empty);
        });
    }
}
