// Stand-in for the i-mobile ad SDK's Unity plugin (outside code, not served by any registry); logs what reaches it.
using System.Collections.Generic;
using UnityEngine;

public static class IMobileSdkAdsUnityPlugin {
    public enum AdType { BANNER }
    public enum AdAlignPosition { CENTER }
    public enum AdValignPosition { BOTTOM }

    static readonly List<string> observers = new List<string>();
    static readonly HashSet<string> fullScreenSpots = new HashSet<string>();

    static IMobileSdkAdsUnityPlugin() {
        Host.onReset += () => {
            observers.Clear();
            fullScreenSpots.Clear();
        };
    }

    public static void addObserver(string gameObjectName) {
        if (!observers.Contains(gameObjectName)) observers.Add(gameObjectName);
    }

    public static void registerInline(string publisherId, string mediaId, string spotId) {
        Debug.Log("[i-mobile] register inline spot " + spotId);
    }

    public static void registerFullScreen(string publisherId, string mediaId, string spotId) {
        fullScreenSpots.Add(spotId);
        Debug.Log("[i-mobile] register full screen spot " + spotId);
    }

    // A registered full-screen spot loads at once and reports ready to every observer object.
    public static void start(string spotId) {
        Debug.Log("[i-mobile] start " + spotId);
        if (!fullScreenSpots.Contains(spotId)) return;
        foreach (var observer in observers) {
            var go = GameObject.Find(observer);
            if (go != null) go.SendMessage("imobileSdkAdsSpotDidReady", spotId, SendMessageOptions.DontRequireReceiver);
        }
    }

    /// <summary>
    /// This stub only logs, where the real plugin displays the spot's ad; here no ad appears and no
    /// observer is sent a message.
    /// </summary>
    public static void show(string spotId) {
        Debug.Log("[i-mobile] show full screen " + spotId);
    }

    public static void show(string spotId, AdType type, AdAlignPosition align, AdValignPosition valign, bool clickable) {
        Debug.Log("[i-mobile] show " + type + " " + spotId + " at " + align + "/" + valign);
    }
}
