/*
 * Adapts plain delegates into tween targets. One kind wraps a setter; the other wraps a getter and
 * a setter, for tweens that read the current value, such as LerpTween and its By helpers. Each
 * kind tracks its own disposal: Dispose flips a flag once and, if anything asked for Disposed,
 * notifies that subject and completes it. That notification is how a Tween watching the target
 * disposes itself.
 */
using System;
using UnityEngine;
using UniRx;

namespace RxTween {
    public static class Tweenable {
        class AnonymousTweenable<T> : ITweenable<T> {
            Action<T> set;
            Subject<Unit> disposed;
            bool isDisposed;

            public AnonymousTweenable(Action<T> set) {
                if (set == null) throw new ArgumentNullException("set");
                this.set = set;
            }

            public T Value {
                set {
                    set(value);
                }
            }

            public bool IsDisposed {
                get {
                    return isDisposed;
                }
            }

            public IObservable<Unit> Disposed {
                get {
                    // The subject is created on first access. If nothing asked for it before
                    // Dispose, disposal only sets the flag; Tween reads IsDisposed before
                    // subscribing, which covers a target disposed earlier.
                    return disposed ?? (disposed = new Subject<Unit>());
                }
            }

            public void Dispose() {
                // Repeat calls return here, so Disposed fires at most once.
                if (isDisposed) return;
                isDisposed = true;
                if (disposed != null) {
                    disposed.OnNext(Unit.Default);
                    disposed.OnCompleted();
                }
            }
        }

        class AnonymousReadableTweenable<T> : IReadableTweenable<T> {
            Func<T> get;
            Action<T> set;
            Subject<Unit> disposed;
            bool isDisposed;

            public AnonymousReadableTweenable(Func<T> get, Action<T> set) {
                if (get == null) throw new ArgumentNullException("get");
                if (set == null) throw new ArgumentNullException("set");
                this.get = get;
                this.set = set;
            }

            public T Value {
                get {
                    // Each read calls the getter, so LerpTween's By sees the target's live value
                    // at the moment it is called.
                    return get();
                }
                set {
                    set(value);
                }
            }

            public bool IsDisposed {
                get {
                    return isDisposed;
                }
            }

            public IObservable<Unit> Disposed {
                get {
                    return disposed ?? (disposed = new Subject<Unit>());
                }
            }

            public void Dispose() {
                if (isDisposed) return;
                isDisposed = true;
                if (disposed != null) {
                    disposed.OnNext(Unit.Default);
                    disposed.OnCompleted();
                }
            }
        }

        public static ITweenable<T> Create<T>(Action<T> set) {
            return new AnonymousTweenable<T>(set);
        }

        public static IReadableTweenable<T> Create<T>(Func<T> get, Action<T> set) {
            return new AnonymousReadableTweenable<T>(get, set);
        }
    }
}
