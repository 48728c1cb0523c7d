/*
 * Chooses what to show when the app starts or resumes, and when to show interstitials on screen
 * changes. A frame-based scheduler defers ShowPopup, which tries the login bonus, then a review
 * request, then a text popup ad, stopping at the first that appears. Resuming from a video ad or
 * while on the PurchasableItems screen shows nothing. Entering Home or Field shows an interstitial
 * the first time and afterwards at most once per 90 seconds. Both paths require the tutorial to be
 * finished and the offer wall to be closed.
 */
using System;
using UnityEngine;
using UniRx;

public class BootPopupManager : MonoBehaviour {

	public GameObject interstitialAd;
	public GameObject textPopupAd;

	static LoginBonusManager loginBonusManager { get { return LoginBonusManager.finder.cached; } }

	ITutorialData tutorialData { get { return DataFinder.Cached<ITutorialData>(); } }
	bool canShowInterstitial {
		get {
			if (tutorialData.progress < 100) {
				return false;
			}
			if (TapjoyManager.finder.cached.isViewOpen) {
				// Don't show ad while the Tapjoy offer wall is being opened
				return false;
			}
			return true;
		}
	}

	bool showingVideoAd;

	public static BootPopupManager Current { get; private set; }

	EventScheduler _scheduler;
	EventScheduler.Event _currentEvent;
	SerialDisposable adDisposable;
	bool isFirstInterstitialAd = true;
	DateTime? lastInterstitialTime;

	public void OnShowVideoAd() {
		showingVideoAd = true;
	}

	void Awake() {
		Current = this;
		_scheduler = gameObject.AddComponent<EventScheduler>();
		// Scheduler time counts frames, so the delays given to ScheduleEvent are in frames, not
		// seconds.
		_scheduler.time = () => Time.frameCount;
		// Holds at most one ad subscription at a time, and is disposed together with this
		// component.
		adDisposable = new SerialDisposable().AddTo(this);
	}

	void Start() {
		ScreenManager.finder.cached.stateManager.stateChanged += OnScreenChanged;
		_currentEvent = _scheduler.ScheduleEvent(() => {
			ShowPopup();
		}, 0);
	}

	void OnApplicationPause(bool pause) {
		if (ScreenManager.finder.cached.stateManager.currentStateName == ScreenName.PurchasableItems) {
			return;
		}
		if (!pause) {
			// A resume caused by a video ad clears the flag set in OnShowVideoAd and skips the
			// popup once.
			if (showingVideoAd) {
				showingVideoAd = false;
			} else {
				// Cancelling first keeps repeated resumes from queueing more than one pending
				// popup.
				_scheduler.CancelEvent(_currentEvent);
				_currentEvent = _scheduler.ScheduleEvent(() => {
					ShowPopup();
				}, 0);
			}
		}
	}

	void ShowPopup() {
		if (DataFinder.Cached<ITutorialData>().progress < 100) {
			return;
		}
		bool showedLoginBonus = loginBonusManager.CheckLoginBonus();
		if (showedLoginBonus) {
			return;
		}
		bool showedReviewRequest = ShowReviewRequest();
		if (showedReviewRequest) {
			return;
		}
		if (TapjoyManager.finder.cached.isViewOpen) {
			return;
		}
		ShowTextPopupAd();
	}

	bool ShowReviewRequest() {
		if (DataFinder.Cached<ILevelData>().level < 5) {
			return false;
		}
		return ReviewRequestWithReward.finder.cached.ShowIfFirstTime();
	}

	void ShowTextPopupAd() {
		// Setting null first disposes the previous ad subscription before ShowWhenReady starts the
		// next one.
		adDisposable.Disposable = null;
		adDisposable.Disposable = ((IAd)textPopupAd
			.GetComponent(typeof(IAd)))
			.ShowWhenReady();
	}

	void ShowInterstitialAd() {
		adDisposable.Disposable = null;
		adDisposable.Disposable = ((IAd)interstitialAd
			.GetComponent(typeof(IAd)))
			.ShowWhenReady();
	}

	void OnScreenChanged(object sender, StateChangedEventArgs e) {
		if (e.to == ScreenName.Home
			|| e.to == ScreenName.Field) {
			if (canShowInterstitial) {
				if (isFirstInterstitialAd) {
					Debug.Log("show interstitial ad (first time)");
					isFirstInterstitialAd = false;
					ShowInterstitialAd();
					lastInterstitialTime = DateTime.UtcNow;
				} else {
					// lastInterstitialTime always has a value here, because the first-time branch
					// sets it before this branch can run. For example, entering Home 60 s after
					// the last interstitial shows nothing; at 95 s one shows and the interval
					// restarts.
					TimeSpan delta = DateTime.UtcNow - lastInterstitialTime.Value;
					Debug.Log(string.Format("try to show interstitial ad ({0:0.00} sec elapsed)", delta.TotalSeconds));
					if (delta.TotalSeconds >= 90) {
						ShowInterstitialAd();
						lastInterstitialTime = DateTime.UtcNow;
					}
				}
			}
		}
	}
}
