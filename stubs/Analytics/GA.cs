// Stand-in for the analytics plugin's GA class (outside code, not served by any registry); logs the events.
using UnityEngine;

public static class GA {
    public static void TrackEvent(string category, string action, string label, long value) {
        Debug.Log("[GA] event " + category + "/" + action + "/" + label + " = " + value);
    }
}
