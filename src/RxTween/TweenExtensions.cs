/*
 * Helpers for the Delay setter: seconds and TimeSpan become a timer, and any other observable is
 * reduced to Unit. The tween starts on the first element or on completion, and only if it has not
 * started yet.
 */
using System;
using UnityEngine;
using UniRx;

namespace RxTween {
    public static class TweenExtensions {
        public static void SetDelay<T>(this Tween<T> tween, float delay) {
            tween.Delay = Observable.Timer(TimeSpan.FromSeconds(delay)).AsUnitObservable();
        }

        public static void SetDelay<T>(this Tween<T> tween, TimeSpan delay) {
            tween.Delay = Observable.Timer(delay).AsUnitObservable();
        }

        public static void SetDelay<T, TD>(this Tween<T> tween, IObservable<TD> delay) {
            tween.Delay = delay.AsUnitObservable();
        }
    }
}
