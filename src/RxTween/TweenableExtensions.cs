using System;

namespace RxTween {
    public static class TweenableExtensions {
        // From and To start at the target's current value; the lerp is unclamped so easing curves
        // may overshoot.
        public static LerpTween<float> ToLerpTween(this IReadableTweenable<float> target) {
            var tween = new LerpTween<float>(target, (from, to, t) => from + (to - from) * t);
            tween.From = target.Value;
            tween.To = target.Value;
            return tween;
        }

        public static Tween<T> ToTween<T>(this ITweenable<T> target, Func<float, T> curve) {
            return new Tween<T>(target, curve);
        }
    }
}
