/*
 * A tween target that only takes values, can be disposed, and reports its disposal as an
 * observable.
 */
using System;
using UniRx;

namespace RxTween {
    public interface ITweenable<T> : IDisposable {
        T Value { set; }
        bool IsDisposed { get; }
        IObservable<Unit> Disposed { get; }
    }
}
