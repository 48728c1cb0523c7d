/*
 * Drives the nend interstitial singleton: it loads with fixed key and spot strings and shows
 * through the plugin. Both steps are skipped in the editor.
 */
using UnityEngine;
using System;
using UniRx;
using NendUnityPlugin.AD;

public class NendInterstitialAd : AdBase {

    protected override void InitializeCore() 
    {
        // Returning before SetReady leaves this ad never ready in the editor, so containers never
        // mark it ready or auto-show it there.
        if (Application.isEditor)
            return;

        NendAdInterstitial.Instance.Load(
            "YOUR_NEND_API_KEY",
            "YOUR_NEND_SPOT_ID");

        // Ready is signalled right after Load is requested, without waiting for the load to
        // finish.
        SetReady();
    }

    protected override IObservable<object> ShowCore()
    {
        if (!Application.isEditor)
            NendAdInterstitial.Instance.Show();
        return Observable.Empty<object>();
    }
}
