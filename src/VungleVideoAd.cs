/*
 * Video ad that treats the SDK's cached-ad event as readiness and its viewed event as a Finished
 * result. Showing with no ad available returns NotFinished at once. The handlers are removed in
 * OnDestroy.
 */
using System;
using UniRx;

public class VungleVideoAd : AdBase {

	Subject<Unit> adEnded;

	protected override void InitializeCore() {
		Vungle.onCachedAdAvailableEvent += SetReady;
		Vungle.onAdViewedEvent += OnAdViewdEvent;
		Vungle.init("VUNGLE_ANDROID_APP_ID", "VUNGLE_IOS_APP_ID");
	}

	protected override IObservable<object> ShowCore() {
		if (!Vungle.isAdvertAvailable()) {
			return Observable.Return((object)VideoAdResult.NotFinished);
		}

		Subject<object> subject = null;
		CompositeDisposable subscriptionDisposables = new CompositeDisposable();
		adEnded = new Subject<Unit>();
		adEnded
			.Subscribe(_ => {
				if (subject != null) {
					subject.OnNext(VideoAdResult.Finished);
					subject.OnCompleted();
				}
				// After one end signal, the subscription is disposed and adEnded is cleared, so
				// later viewed events are ignored until the next show.
				subscriptionDisposables.Dispose();
				adEnded = null;
			})
			.AddTo(subscriptionDisposables);
		Vungle.playAd(false, string.Empty, 6);
		return Observable.Defer(() => subject ?? (subject = new Subject<object>()));
	}

	void OnDestroy() {
		Vungle.onCachedAdAvailableEvent -= SetReady;
		Vungle.onAdViewedEvent -= OnAdViewdEvent;
	}

	void OnAdViewdEvent(double timeWatched, double totalDuration) {
		// Only a view whose watched time reaches the total duration, while a show is pending,
		// counts as finished.
		if (timeWatched >= totalDuration && adEnded != null) {
			adEnded.OnNext(Unit.Default);
		}
	}
}
