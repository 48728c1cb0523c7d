/*
 * Full-screen ad registered with the native plugin, which reports back through messages to this
 * GameObject's name. It is marked ready only when a ready message names its spot. In the editor it
 * neither registers nor shows.
 */
using System;
using UnityEngine;
using UniRx;

public class ImobileInterstitialAd : AdBase {

	static string SpotId { get { return "IMOBILE_INTERSTITIAL_SPOT_ID"; } }

	protected override void InitializeCore() {
		if (Application.isEditor) {
			return;
		}

		IMobileSdkAdsUnityPlugin.addObserver(gameObject.name);
		IMobileSdkAdsUnityPlugin.registerFullScreen("IMOBILE_PUBLISHER_ID", "IMOBILE_MEDIA_ID", SpotId);
		IMobileSdkAdsUnityPlugin.start(SpotId);
	}

	protected override IObservable<object> ShowCore() {
		if (!Application.isEditor) {
			IMobileSdkAdsUnityPlugin.show(SpotId);
		}
		return Observable.Empty<object>();
	}

	// The method name cannot be changed as it is sent by the native side
	void imobileSdkAdsSpotDidReady(string value) {
		if (value == SpotId) {
			SetReady();
		}
	}
}
