/*
 * Adapts Chartboost video events into an observable result per show. InitializeCore attaches the
 * SDK event handlers, and OnDestroy removes them. Each ShowCore call creates fresh videoCompleted
 * and videoFailed subjects. The first of them to fire sends Finished or NotFinished to the caller,
 * then tears both down. Display and Close track whether a video is on screen, so that failures
 * during playback are ignored.
 */
using UnityEngine;
using UniRx;
using System;

public class ChartboostVideoAd : AdBase {
    public ChartboostVideo baseAd;

    /// <summary>
    /// Set on Display and cleared on Close, so a Failed event arriving mid-playback is not
    /// reported.
    /// </summary>
    private bool isDisplayed;
    private Subject<Unit> videoFailed;
    private Subject<Unit> videoCompleted;

    protected override void InitializeCore() 
    {
        baseAd.Display += ChartboostVideoDisplay;
        baseAd.Failed += ChartboostVideoFailed;
        baseAd.Close += ChartboostVideoClose;
        baseAd.Completed += ChartboostVideoCompleted;
        SetReady();
    }
    
    /// <summary>
    /// Both subjects are replaced on every call; showing again before a result arrives drops the
    /// earlier call's listeners.
    /// </summary>
    protected override IObservable<object> ShowCore()
    {
        Subject<object> subject = null;
        var subscriptionDisposables = new CompositeDisposable();
        
        videoCompleted = new Subject<Unit>();
        // Completion and failure share one CompositeDisposable, so whichever fires first disposes
        // both listeners, and the result is emitted once.
        videoCompleted.Subscribe(_ => {
            if (subject != null) {
                subject.OnNext(VideoAdResult.Finished);
                subject.OnCompleted();
            }
            subscriptionDisposables.Dispose();
            // Nulling the fields makes the SDK handlers ignore later events until the next
            // ShowCore.
            videoFailed = null;
            videoCompleted = null;
        }).AddTo(subscriptionDisposables);
        videoFailed = new Subject<Unit>();
        videoFailed.Subscribe(_ => {
            if (subject != null) {
                subject.OnNext(VideoAdResult.NotFinished);
                subject.OnCompleted();
            }
            subscriptionDisposables.Dispose();
            videoFailed = null;
            videoCompleted = null;
        }).AddTo(subscriptionDisposables);
        baseAd.Show();
        // The result subject is created lazily by the first subscriber and shared by later ones. A
        // result raised before anyone subscribes finds subject null and is not emitted.
        return Observable.Defer(() => subject ?? (subject = new Subject<object>()));
    }

    private void OnDestroy()
    {
        baseAd.Display -= ChartboostVideoDisplay;
        baseAd.Failed -= ChartboostVideoFailed;
        baseAd.Close -= ChartboostVideoClose;
        baseAd.Completed -= ChartboostVideoCompleted;
    }

    private void ChartboostVideoDisplay(object sender, System.EventArgs e)
    {
        isDisplayed = true;
    }
    
    private void ChartboostVideoFailed(object sender, System.EventArgs e)
    {
        // Failures only count before the video is displayed. A failure after Display does not end
        // the pending result.
        if (!isDisplayed && videoFailed != null)
            videoFailed.OnNext(Unit.Default);
    }
    
    private void ChartboostVideoClose(object sender, System.EventArgs e)
    {
        isDisplayed = false;
    }
    
    private void ChartboostVideoCompleted(object sender, ChartboostVideoCompletedEventArgs e)
    {
        if (videoCompleted != null)
            videoCompleted.OnNext(Unit.Default);
    }
}
