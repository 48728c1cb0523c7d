/*
 * Wraps a Google Ads banner component as an ad that is ready at once and is shown by re-enabling
 * that component.
 */
using UnityEngine;
using System;
using UniRx;
using LightGameFramework.GoogleAds;

public class AdMobBannerAd : AdBase {
    public GoogleAdsBannerAd baseAd;

    protected override void InitializeCore() 
    {
        SetReady();
    }

    protected override IObservable<object> ShowCore()
    {
        // Turning enabled off and then on makes Unity run the component's OnDisable and OnEnable
        // again, even if it was already enabled.
        baseAd.enabled = false;
        baseAd.enabled = true;
        return Observable.Empty<object>();
    }
}
