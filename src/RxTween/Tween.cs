/*
 * Drives a target value over time with Rx. The constructor schedules a start on the delay
 * observable. Start then turns update ticks into raw progress, passes it through the play mode,
 * the easing curve and the value curve, and writes the result to the target. PlayMode and
 * EveryUpdate are read once when Start runs, while Duration, EasingCurve, PhaseShift and
 * TimeFunction are read on every tick. Starting, Updated and Done are created lazily and fire only
 * if requested. Disposing the tween, or its target, ends it and still sends Done if it had not
 * finished.
 */
using System;
using UnityEngine;
using UniRx;

namespace RxTween {
    /// <summary>
    /// Carries the raw progress X after the play mode, the eased Y, and the value written to the
    /// target.
    /// </summary>
    public class TweenUpdatedEvent<T> {
        public float X { get; private set; }
        public float Y { get; private set; }
        public T Value { get; private set; }

        public TweenUpdatedEvent(float x, float y, T value) {
            X = x;
            Y = y;
            Value = value;
        }
    }

    public class Tween<T> : IDisposable {
        ITweenable<T> target;
        Func<float, T> curve;
        IDisposable scheduleDisposable;
        CompositeDisposable disposables = new CompositeDisposable();

        TweenState state = TweenState.NotStarted;
        bool isDisposed;

        Subject<Unit> starting;
        Subject<TweenUpdatedEvent<T>> updated;
        Subject<Unit> done;

        float duration = 1;
        Func<float, float> easingCurve = TweenConstants.DefaultEasingCurve;
        ITweenPlayMode playMode = TweenConstants.DefaultPlayMode;
        float phaseShift = 0;
        Func<float> timeFunction = TweenConstants.DefaultTimeFunction;
        IObservable<Unit> delay = TweenConstants.DefaultDelay;
        IObservable<Unit> everyUpdate = TweenConstants.DefaultEveryUpdate;

        public Tween(ITweenable<T> target, Func<float, T> curve) {
            if (target == null) throw new ArgumentNullException("target");
            if (curve == null) throw new ArgumentNullException("curve");

            this.target = target;
            this.curve = curve;

            // A target that is already disposed makes the tween dispose at once, so it never
            // schedules. Otherwise, a later disposal of the target disposes the tween through this
            // subscription.
            if (this.target.IsDisposed) {
                Dispose();
            } else {
                this.target.Disposed.Subscribe(_ => Dispose()).AddTo(disposables);
                Schedule();
            }
        }

        // getters

        public ITweenable<T> Target {
            get {
                return target;
            }
        }

        public TweenState State {
            get {
                return state;
            }
        }

        public float Duration {
            get {
                return duration;
            }
            set {
                // Zero and negative values are rejected because Start divides elapsed time by the
                // duration.
                if (value <= 0) {
                    throw new ArgumentOutOfRangeException("value", "value <= 0");
                }
                duration = value;
            }
        }

        public Func<float, float> EasingCurve {
            get {
                return easingCurve;
            }
            set {
                if (value == null) {
                    throw new ArgumentNullException("value");
                }
                easingCurve = value;
            }
        }

        public ITweenPlayMode PlayMode {
            set {
                if (value == null) {
                    throw new ArgumentNullException("value");
                }
                playMode = value;
            }
        }

        public float PhaseShift {
            get {
                return phaseShift;
            }
            set {
                phaseShift = value;
            }
        }

        public Func<float> TimeFunction {
            get {
                return timeFunction;
            }
            set {
                if (value == null) {
                    throw new ArgumentNullException("value");
                }
                timeFunction = value;
            }
        }

        public IObservable<Unit> Delay {
            set {
                if (value == null) {
                    throw new ArgumentNullException("value");
                }
                // Replacing the delay before the start disposes the pending schedule and restarts
                // the wait with the new observable. After the start, the value is stored but has
                // no effect.
                delay = value;
                if (state == TweenState.NotStarted && !isDisposed) {
                    Schedule();
                }
            }
        }

        public IObservable<Unit> EveryUpdate {
            set {
                if (value == null) {
                    throw new ArgumentNullException("value");
                }
                everyUpdate = value;
            }
        }

        public IObservable<Unit> Starting {
            get {
                return starting ?? (starting = new Subject<Unit>());
            }
        }

        public IObservable<TweenUpdatedEvent<T>> Updated {
            get {
                return updated ?? (updated = new Subject<TweenUpdatedEvent<T>>());
            }
        }

        public IObservable<Unit> Done {
            get {
                return done ?? (done = new Subject<Unit>());
            }
        }

        // methods

        public void StartImmediately() {
            // NoDelay emits synchronously, so Start, including the Starting notification, runs
            // inside this call.
            if (state == TweenState.NotStarted && !isDisposed) {
                delay = TweenConstants.NoDelay;
                Schedule();
            }
        }

        public void Dispose() {
            if (isDisposed) return;
            isDisposed = true;
            // Done is sent here only if the tween had not already finished, so subscribers get it
            // once whether the tween completed or was cut short.
            if (state < TweenState.Done) {
                state = TweenState.Done;
                if (updated != null) {
                    try {
                        updated.OnCompleted();
                    } finally {
                        updated.Dispose();
                        updated = null;
                    }
                }
                if (done != null) {
                    try {
                        done.OnNext(Unit.Default);
                        done.OnCompleted();
                    } finally {
                        done.Dispose();
                        done = null;
                    }
                }
            }
            if (scheduleDisposable != null) {
                scheduleDisposable.Dispose();
                scheduleDisposable = null;
            }
            // Kept after disposing, so a subscription added later, as from a Start cut short by an
            // Updated subscriber, is disposed at once.
            disposables.Dispose();
            if (starting != null) {
                starting.Dispose();
                starting = null;
            }
        }

        void Schedule() {
            if (scheduleDisposable != null) {
                scheduleDisposable.Dispose();
            }
            // Start runs when the delay completes; Take(1) makes that happen on the first emitted
            // element, or on completion without one. Disposing the previous subscription first
            // leaves only one pending start.
            scheduleDisposable = delay.Take(1).Subscribe(_ => {/* do nothing */}, Start);
        }

        void Start() {
            // Starting fires before the guard below and then completes.
            if (starting != null) {
                starting.OnNext(Unit.Default);
                starting.OnCompleted();
            }
            if (state >= TweenState.Done || isDisposed) return;
            state = TweenState.Running;
            // Progress starts at phaseShift on subscription, then each tick gives elapsed time
            // over duration plus phaseShift. With duration 2 and phaseShift 0.5, one second after
            // the start gives 1.0.
            var updateObs = Observable.Create<float>(observer => {
                observer.OnNext(phaseShift);
                float startTime = timeFunction();
                return everyUpdate.Subscribe(_ => observer.OnNext((timeFunction() - startTime) / duration + phaseShift));
            });
            // The play mode reshapes this raw sequence, for example clamping to 1 and completing
            // for OneShot, or wrapping for Loop. Its completion is what ends the tween.
            updateObs = playMode.Apply(updateObs);
            // The update subscription joins the target-disposal subscription in disposables, and
            // Dispose releases both.
            updateObs
                .Subscribe(
                    x => {
                        float y = easingCurve(x);
                        T value = curve(y);
                        target.Value = value;
                        if (updated != null) {
                            updated.OnNext(new TweenUpdatedEvent<T>(x, y, value));
                        }
                    },
                    () => {
                        // Completion counts only while Running, so a tween that Dispose has
                        // already marked Done sends no second Done.
                        if (state == TweenState.Running) {
                            state = TweenState.Done;
                            if (updated != null) {
                                updated.OnCompleted();
                            }
                            if (done != null) {
                                done.OnNext(Unit.Default);
                                done.OnCompleted();
                            }
                        }
                    })
                .AddTo(disposables);
        }
    }
}
