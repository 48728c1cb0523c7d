/*
 * Unity Ads video ad. It is marked ready on the first Update in which the SDK reports ready.
 * Showing emits one VideoAdResult, either Finished or NotFinished, and then completes.
 */
using System;
using UnityEngine;
using UnityEngine.Advertisements;
using UniRx;
using UniRx.Triggers;

public class UnityAdsVideoAd : AdBase {

	static string GameId { get { return "UNITY_ADS_GAME_ID"; } }

	protected override void InitializeCore() {
		Advertisement.Initialize(GameId);
	}

	protected override IObservable<object> ShowCore() {
		Subject<object> subject = null;
		ShowOptions options = new ShowOptions();
		options.resultCallback = (result) => {
			if (subject != null) {
				if (result == ShowResult.Finished) {
					subject.OnNext(VideoAdResult.Finished);
					subject.OnCompleted();
				} else {
					subject.OnNext(VideoAdResult.NotFinished);
					subject.OnCompleted();
				}
			}
		};
		Advertisement.Show(null, options);
		// The subject is created only when someone subscribes, and the result callback emits only
		// if it exists. A result that arrives before any subscription is therefore dropped.
		return Observable.Defer(() => subject ?? (subject = new Subject<object>()));
	}

	protected override void OnAwake() {
		this.UpdateAsObservable()
			.Where(_ => Advertisement.IsReady())
			.Take(1)
			.Subscribe(_ => {
				SetReady();
			})
			.AddTo(this);
	}
}
