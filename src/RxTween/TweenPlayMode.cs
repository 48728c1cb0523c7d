/*
 * Play modes rewrite the raw progress sequence of a tween. Create wraps any such function, and
 * Reverse composes over another mode.
 */
using System;
using UniRx;

namespace RxTween {
    public static class TweenPlayMode {
        class AnonymousPlayMode : ITweenPlayMode {
            Func<IObservable<float>, IObservable<float>> apply;

            public AnonymousPlayMode(Func<IObservable<float>, IObservable<float>> apply) {
                if (apply == null) throw new ArgumentNullException("apply");
                this.apply = apply;
            }

            public IObservable<float> Apply(IObservable<float> updateSequence) {
                return apply(updateSequence);
            }
        }

        public static ITweenPlayMode Create(Func<IObservable<float>, IObservable<float>> apply) {
            return new AnonymousPlayMode(apply);
        }

        public static ITweenPlayMode OneShot() {
            // Values below 1 pass through unchanged. The first value of 1 or more is sent as
            // exactly 1 and completes the sequence, which finishes the tween.
            return Create(updateSequence => Observable.Create<float>(observer => updateSequence.Subscribe(t => {
                if (t < 1) {
                    observer.OnNext(t);
                } else {
                    observer.OnNext(1);
                    observer.OnCompleted();
                }
            })));
        }

        public static ITweenPlayMode Loop() {
            // Loop and PingPong never complete, so such tweens run until disposed. Loop wraps 2.3
            // to 0.3. PingPong runs backwards on odd whole parts, so 1.25 gives 0.75 and 2.25
            // gives 0.25.
            return Create(updateSequence => updateSequence.Select(t => t % 1));
        }

        public static ITweenPlayMode PingPong() {
            return Create(updateSequence => updateSequence.Select(t => (int)t % 2 != 0 ? 1 - t % 1 : t % 1));
        }

        public static ITweenPlayMode Reverse(this ITweenPlayMode mode) {
            if (mode == null) throw new ArgumentNullException("mode");
            // Mirrors the inner mode's output, so a reversed OneShot ends on 0.
            return Create(updateSequence => mode.Apply(updateSequence).Select(t => 1 - t));
        }
    }
}
