/*
 * Wraps a Chartboost interstitial that is ready at once. Showing it returns an observable that
 * completes immediately with no result.
 */
using UnityEngine;
using System;
using UniRx;

public class ChartboostInterstitialAd : AdBase {
    public ChartboostInterstitial baseAd;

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
