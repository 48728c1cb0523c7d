/*
 * A video ad container that publishes itself as Current and picks its network by rolling the video
 * dice from AdControllerChecker. Show first notifies BootPopupManager, then forwards to the chosen
 * ad.
 */
using UnityEngine;
using System;
using UniRx;
using UniArchives;

public class VideoAdServices : AdServiceContainer {
    /// <summary>
    /// Set in OnAwake, so it always points to the most recently awakened instance.
    /// </summary>
    public static VideoAdServices Current { get; private set; }

    public UnityAdsVideoAd unityAdsVideoAd;
    public VungleVideoAd vungleVideoAd;
    public ChartboostVideoAd chartboostVideoAd;

    public override IObservable<object> Show()
    {
        // BootPopupManager is notified on every call, even when no ad is set yet and base.Show
        // returns an empty observable.
        BootPopupManager.Current.OnShowVideoAd();
        return base.Show();
    }

    protected override void OnAwake()
    {
        Current = this;
    }

    private void Start()
    {
        AdControllerChecker.finder.cached
            .DiceVideo
            .Where(x => x != null)
            .Take(1)
            .Subscribe(dice => {
                var roll = Dice.Roll(dice);
                Debug.Log("random video ad: " + roll);
                // Unity Ads is picked for "unityads" and for any unrecognised roll.
                if (roll == "unityads")
                    SetAd(unityAdsVideoAd);
                else if (roll == "vungle") {
                    // A "vungle" roll is split evenly between Unity Ads and Chartboost by a second
                    // coin-flip dice.
                    if (Dice.Roll(Dice.Boolean(0.5)))
                        SetAd(unityAdsVideoAd);
                    else
                        SetAd(chartboostVideoAd);
                }
                else if (roll == "cb")
                    SetAd(chartboostVideoAd);
                else
                    SetAd(unityAdsVideoAd);
            });
    }
}
