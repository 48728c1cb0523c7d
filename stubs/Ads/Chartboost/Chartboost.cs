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

// Show plays the video through on the next frame: Display, Completed, Close.
public class ChartboostVideo : MonoBehaviour {
    public event EventHandler Display;
    public event EventHandler Failed;
    public event EventHandler Close;
    public event EventHandler<ChartboostVideoCompletedEventArgs> Completed;

    public void Show() {
        Debug.Log("[Chartboost] show video");
        StartCoroutine(Play());
    }

    System.Collections.IEnumerator Play() {
        yield return null;
        if (Display != null) Display(this, EventArgs.Empty);
        if (Completed != null) Completed(this, new ChartboostVideoCompletedEventArgs(0));
        if (Close != null) Close(this, EventArgs.Empty);
    }
}
