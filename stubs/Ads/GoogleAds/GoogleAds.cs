// Stand-in for the framework's AdMob components (LightGameFramework.GoogleAds, outside code, not served by any registry); logs what reaches them.
using System;
using System.Collections;
using UnityEngine;

namespace LightGameFramework.GoogleAds {
    // Shows its banner while enabled.
    public class GoogleAdsBannerAd : MonoBehaviour {
        void OnEnable() {
            Debug.Log("[AdMob] show banner " + name);
        }

        void OnDisable() {
            Debug.Log("[AdMob] hide banner " + name);
        }
    }

    // Shows an interstitial when enabled; the viewer closes it on the next frame.
    public class GoogleAdsInterstitialAd : MonoBehaviour {
        public event EventHandler OnInterstitialFinished;

        void OnEnable() {
            Debug.Log("[AdMob] show interstitial " + name);
            StartCoroutine(CloseNextFrame());
        }

        IEnumerator CloseNextFrame() {
            yield return null;
            Debug.Log("[AdMob] interstitial closed " + name);
            if (OnInterstitialFinished != null) OnInterstitialFinished(this, EventArgs.Empty);
        }
    }
}
