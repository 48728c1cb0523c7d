// Stand-in for the Vungle ad SDK's Unity plugin (outside code, not served by any registry); logs what reaches it.
using System;
using UnityEngine;

public static class Vungle {
    const double adLength = 15;
    static bool adCached;

    public static event Action onCachedAdAvailableEvent;
    public static event Action<double, double> onAdViewedEvent;

    static Vungle() {
        Host.onReset += () => {
            adCached = false;
            onCachedAdAvailableEvent = null;
            onAdViewedEvent = null;
        };
    }

    // Caches an ad at once.
    public static void init(string androidAppId, string iosAppId) {
        Debug.Log("[Vungle] init " + androidAppId);
        adCached = true;
        if (onCachedAdAvailableEvent != null) onCachedAdAvailableEvent();
    }

    public static bool isAdvertAvailable() {
        return adCached;
    }

    // The ad covers the game and is watched to its end when the player comes back (Host.Resume).
    public static void playAd(bool incentivized, string user, int orientation) {
        Debug.Log("[Vungle] play ad");
        Host.Cover(() => {
            if (onAdViewedEvent != null) onAdViewedEvent(adLength, adLength);
        });
    }
}
