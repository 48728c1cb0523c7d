/*
 * Starts a yes/no ad-controller request using the app name from cached settings and the current
 * bundle version.
 */
using UnityEngine;
using System;

public class AppAdControllerRequest {
    
    public static void Create(string type, Action<AdControllerRequest.Result> onFinished)
    {
        var manager = AppSettingsManager.cachedSettings;
        string appName, version;
        // When GetAdControllerParameters returns false, nothing is sent and the callback never
        // fires, so callers must not wait on it.
        if (manager.GetAdControllerParameters(out appName, out version)) {
            // The settings' version value is discarded in favour of the bundle version. If that is
            // null, an error is logged and no callback follows.
            version = BundleVersion.bundleVersion;
            if (version == null) {
                Debug.LogError("Failed to get bundle version!");
                return;
            }
            
            AdControllerRequest.Create(appName, type, version, onFinished);
        }
    }
}
