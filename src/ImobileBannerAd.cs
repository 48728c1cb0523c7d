/*
 * Banner ad that registers and starts its spot with the native plugin and is marked ready at once.
 * Showing places it at the bottom center, clickable, and returns an observable that completes
 * immediately.
 */
using System;
using UnityEngine;
using UniRx;

public class ImobileBannerAd : AdBase {

	static string SpotId { get { return "IMOBILE_BANNER_SPOT_ID"; } }

	protected override void InitializeCore() {
		IMobileSdkAdsUnityPlugin.registerInline("IMOBILE_PUBLISHER_ID", "IMOBILE_MEDIA_ID", SpotId);
		IMobileSdkAdsUnityPlugin.start(SpotId);
		SetReady();
	}

	protected override IObservable<object> ShowCore() {
		IMobileSdkAdsUnityPlugin.show(
			SpotId,
			IMobileSdkAdsUnityPlugin.AdType.BANNER,
			IMobileSdkAdsUnityPlugin.AdAlignPosition.CENTER,
			IMobileSdkAdsUnityPlugin.AdValignPosition.BOTTOM,
			/*clickable=*/true);
		return Observable.Empty<object>();
	}
}
