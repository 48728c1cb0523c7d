/*
 * Adds helpers that show an ad once its IsReady property first reports true, then stop listening.
 */
using UnityEngine;
using System;
using UniRx;

public static class AdExtensions {

    /// <summary>
    /// Disposing the returned subscription before readiness cancels the pending show. The callback
    /// overload receives the observable that Show returns.
    /// </summary>
    public static IDisposable ShowWhenReady(this IAd source)
    {
        return source.IsReady.Where(x => x).Take(1).Subscribe(_ => source.Show());
    }

    public static IDisposable ShowWhenReady(this IAd source, Action<IObservable<object>> callback)
    {
        return source.IsReady.Where(x => x).Take(1).Subscribe(
            _ => callback(source.Show()));
    }
}
