/*
 * An ad whose readiness is observable and whose Show returns an observable.
 */
using System;
using UniRx;

public interface IAd {
    IReadOnlyReactiveProperty<bool> IsReady { get; }
    void Initialize();
    IObservable<object> Show();
}
