/*
 * Chooses which banner network backs this container. Japanese-language devices wait for the banner
 * dice from AdControllerChecker, then roll it to pick nend or i-mobile. Every other language gets
 * AdMob at once.
 */
using UnityEngine;
using UniRx;
using UniArchives;
using System.Linq;

public class BannerAdServices : AdServiceContainer {
    public ImobileBannerAd imobileBannerAd;
    public NendBannerAd nendBannerAd;
    public AdMobBannerAd adMobBannerAd;

    private void Start()
    {
        // The system language is read once at Start, so changing it later does not change the
        // chosen banner.
        if (Application.systemLanguage == SystemLanguage.Japanese) {
            AdControllerChecker.finder.Cached()
                .DiceBannerJapanese
                .Where(x => x != null)
                .Take(1)
                .Subscribe(dice => {
                    var roll = Dice.Roll(dice);
                    Debug.Log("random banner (ja): " + roll);
                    // Any roll other than "imobile", including an unexpected name, falls back to
                    // nend.
                    if (roll == "nend")
                        SetAd(nendBannerAd);
                    else if (roll == "imobile")
                        SetAd(imobileBannerAd);
                    else
                        SetAd(nendBannerAd);
                });
        }
        else {
            SetAd(adMobBannerAd);
        }
    }
}
