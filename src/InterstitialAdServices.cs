/*
 * Chooses which interstitial network backs this container by rolling remote dice from
 * AdControllerChecker. The dice and the possible outcomes depend on whether the system language is
 * Japanese. Take(1) ensures SetAd, which throws on a second call, runs once.
 */
using UnityEngine;
using UniRx;
using UniArchives;

public class InterstitialAdServices : AdServiceContainer {
    public ImobileInterstitialAd imobileInterstitialAd;
    public NendInterstitialAd nendInterstitialAd;
    public AdMobInterstitialAd adMobInterstitialAd;
    public ChartboostInterstitialAd chartboostInterstitialAd;

    private void Start()
    {
        // Japanese devices pick between nend and i-mobile; all others pick between AdMob and
        // Chartboost.
        if (Application.systemLanguage == SystemLanguage.Japanese) {
            AdControllerChecker.finder.Cached()
                .DiceInterstitialJapanese
                .Where(x => x != null)
                .Take(1)
                .Subscribe(dice => {
                    var roll = Dice.Roll(dice);
                    Debug.Log("random interstitial (ja): " + roll);
                    // Any roll other than "imobile" falls back to nend.
                    if (roll == "nend")
                        SetAd(nendInterstitialAd);
                    else if (roll == "imobile")
                        SetAd(imobileInterstitialAd);
                    else
                        SetAd(nendInterstitialAd);
                });
        }
        else {
            AdControllerChecker.finder.Cached()
                .DiceInterstitialEnglish
                .Where(x => x != null)
                .Take(1)
                .Subscribe(dice => {
                var roll = Dice.Roll(dice);
                Debug.Log("random interstitial (en): " + roll);
                // Unknown rolls default to AdMob, the same as "admob".
                if (roll == "admob")
                    SetAd(adMobInterstitialAd);
                else if (roll == "cb")
                    SetAd(chartboostInterstitialAd);
                else
                    SetAd(adMobInterstitialAd);
            });
        }
    }
}
