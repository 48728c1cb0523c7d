/*
 * Looks up the app name from cached settings and starts a raw-text ad-controller request tagged
 * with the current bundle version.
 */
using UnityEngine;
using System;

public class AppAdControllerRapcRequest {

	public static void Create(string type, Action<string> onFinished)
    {
        var manager = AppSettingsManager.cachedSettings;
        string appName, version;
        // If the settings report no parameters, no request is made and onFinished is never called.
        if (manager.GetAdControllerParameters(out appName, out version))
        {
            // The version from settings is replaced by the bundle version. A null bundle version
            // logs an error and also skips the callback.
            version = BundleVersion.bundleVersion;
            if (version == null)
            {
                Debug.LogError("Failed to get bundle version!");
                return;
            }

            AdControllerRapcRequest.Create(appName, type, version, onFinished);
        }
    }
}
