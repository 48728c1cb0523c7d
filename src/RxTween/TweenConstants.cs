/*
 * Sets the defaults every new tween starts with: identity easing, progress measured with Time.time
 * in seconds, a one-shot play, a start on the next Update frame, and a tick on every Update.
 * NoDelay emits at once on subscription.
 */
using System;
using UnityEngine;
using UniRx;

namespace RxTween {
    static class TweenConstants {
        public static readonly Func<float, float> DefaultEasingCurve = t => t;
        public static readonly Func<float> DefaultTimeFunction = () => Time.time; // in seconds
        public static readonly ITweenPlayMode DefaultPlayMode = TweenPlayMode.OneShot();
        public static readonly IObservable<Unit> DefaultDelay = Observable.NextFrame(FrameCountType.Update);
        public static readonly IObservable<Unit> DefaultEveryUpdate = Observable.EveryUpdate().AsUnitObservable();
        public static readonly IObservable<Unit> NoDelay = Observable.Return(Unit.Default);
    }
}
