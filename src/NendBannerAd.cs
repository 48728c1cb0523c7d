/*
 * Wraps a nend banner that is ready at once and is shown by calling the plugin's Show.
 */
using UnityEngine;
using System;
using UniRx;
using NendUnityPlugin.AD;

public class NendBannerAd : AdBase {
    public NendAdBanner baseAd;

    protected override void InitializeCore() 
    {
        SetReady();
    }

    protected override IObservable<object> ShowCore()
    {
        baseAd.Show();
        return Observable.Empty<object>();
    }
}
