/*
 * Wraps a Google Ads interstitial component as an ad that is ready at once and is shown by
 * re-enabling that component.
 */
using UnityEngine;
using System;
using UniRx;
using LightGameFramework.GoogleAds;

public class AdMobInterstitialAd : AdBase {
    public GoogleAdsInterstitialAd baseAd;

    protected override void InitializeCore() 
    {
        SetReady();
    }

    protected override IObservable<object> ShowCore()
    {
        // The off-then-on toggle re-runs the component's OnDisable and OnEnable, so each Show
        // repeats its enable handling.
        baseAd.enabled = false;
        baseAd.enabled = true;
        return Observable.Empty<object>();
    }
}
