/*
 * Text popup ad that registers with the native plugin outside the editor and is marked ready
 * immediately either way. Showing returns an observable that completes at once.
 */
using UnityEngine;
using System;
using UniRx;

public class ImobileTextPopupAd : AdBase {

	static string SpotId { get { return "IMOBILE_TEXT_POPUP_SPOT_ID"; } }

	protected override void InitializeCore() {
		if (!Application.isEditor) {
			IMobileSdkAdsUnityPlugin.addObserver(gameObject.name);
			IMobileSdkAdsUnityPlugin.registerFullScreen("IMOBILE_PUBLISHER_ID", "IMOBILE_MEDIA_ID", SpotId);
			IMobileSdkAdsUnityPlugin.start(SpotId);
		}
		SetReady();
	}

	protected override IObservable<object> ShowCore() {
		if (!Application.isEditor) {
			IMobileSdkAdsUnityPlugin.show(SpotId);
		}
		return Observable.Empty<object>();
	}
}
