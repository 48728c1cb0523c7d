// Stand-in for UniRx's Observable factories and operators (outside code, not served by any registry).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.ExceptionServices;
using UnityEngine;

namespace UniRx {
    public enum FrameCountType {
        Update
    }

    public static partial class Observable {
        static readonly Action<Exception> Throw = e => ExceptionDispatchInfo.Capture(e).Throw();
        static readonly Action Nop = () => { };

        // factories

        public static IObservable<T> Create<T>(Func<IObserver<T>, IDisposable> subscribe) {
            return new AnonymousObservable<T>(subscribe);
        }

        public static IObservable<T> Empty<T>() {
            return Create<T>(o => { o.OnCompleted(); return Disposable.Empty; });
        }

        public static IObservable<T> Return<T>(T value) {
            return Create<T>(o => { o.OnNext(value); o.OnCompleted(); return Disposable.Empty; });
        }

        public static IObservable<T> Defer<T>(Func<IObservable<T>> factory) {
            return Create<T>(o => factory().Subscribe(o));
        }

        // Emits 0, 1, 2... on each Update of the dispatcher after the subscription.
        public static IObservable<long> EveryUpdate() {
            return Create<long>(o => MainThreadDispatcher.StartMicroCoroutine(c => EveryCycle(o, c)));
        }

        public static IObservable<Unit> NextFrame(FrameCountType frameCountType = FrameCountType.Update) {
            return Create<Unit>(o => MainThreadDispatcher.StartMicroCoroutine(c => NextFrameCore(o, c)));
        }

        // Fires after dueTime of game time (Time.deltaTime summed per frame).
        public static IObservable<long> Timer(TimeSpan dueTime) {
            return Create<long>(o => MainThreadDispatcher.Schedule(dueTime, () => { o.OnNext(0); o.OnCompleted(); }));
        }

        public static IObservable<T[]> WhenAll<T>(params IObservable<T>[] sources) {
            return Create<T[]>(o => {
                var values = new T[sources.Length];
                int completed = 0;
                var d = new CompositeDisposable();
                if (sources.Length == 0) {
                    o.OnNext(values);
                    o.OnCompleted();
                }
                for (int i = 0; i < sources.Length; i++) {
                    int index = i;
                    d.Add(sources[i].Subscribe(x => values[index] = x, o.OnError, () => {
                        if (++completed == sources.Length) {
                            o.OnNext(values);
                            o.OnCompleted();
                        }
                    }));
                }
                return d;
            });
        }

        // Runs the coroutine on the dispatcher; emits one Unit when it ends, then completes.
        public static IObservable<Unit> ToObservable(this IEnumerator coroutine) {
            return Create<Unit>(o => {
                var c = new BooleanDisposable();
                MainThreadDispatcher.Instance.StartCoroutine(WrapEnumerator(coroutine, o, c));
                return c;
            });
        }

        // operators

        public static IObservable<T> Where<T>(this IObservable<T> source, Func<T, bool> predicate) {
            // An exception from the predicate is not caught here; it goes back to whoever called
            // OnNext on the source, where UniRx sends it to the observer's OnError and ends the
            // subscription.
            return Create<T>(o => source.Subscribe(x => { if (predicate(x)) o.OnNext(x); }, o.OnError, o.OnCompleted));
        }

        public static IObservable<TR> Select<T, TR>(this IObservable<T> source, Func<T, TR> selector) {
            // An exception from the selector is not caught here either; it reaches the source's
            // caller, where UniRx turns it into OnError.
            return Create<TR>(o => source.Subscribe(x => o.OnNext(selector(x)), o.OnError, o.OnCompleted));
        }

        public static IObservable<Unit> AsUnitObservable<T>(this IObservable<T> source) {
            return source.Select(_ => Unit.Default);
        }

        public static IObservable<T> Take<T>(this IObservable<T> source, int count) {
            return Create<T>(o => {
                int n = 0;
                // A negative count completes at once here, where UniRx throws
                // ArgumentOutOfRangeException.
                if (count <= 0) {
                    o.OnCompleted();
                    return Disposable.Empty;
                }
                return source.Subscribe(x => {
                    o.OnNext(x);
                    if (++n == count) o.OnCompleted();
                }, o.OnError, o.OnCompleted);
            });
        }

        public static IObservable<T> DistinctUntilChanged<T>(this IObservable<T> source) {
            return Create<T>(o => {
                bool hasValue = false;
                T last = default(T);
                return source.Subscribe(x => {
                    if (hasValue && EqualityComparer<T>.Default.Equals(last, x)) return;
                    hasValue = true;
                    last = x;
                    o.OnNext(x);
                }, o.OnError, o.OnCompleted);
            });
        }

        // Values and completion each arrive dueTime (game time) later; errors at once.
        public static IObservable<T> Delay<T>(this IObservable<T> source, TimeSpan dueTime) {
            return Create<T>(o => {
                var d = new CompositeDisposable();
                d.Add(source.Subscribe(
                    x => d.Add(MainThreadDispatcher.Schedule(dueTime, () => o.OnNext(x))),
                    o.OnError,
                    () => d.Add(MainThreadDispatcher.Schedule(dueTime, o.OnCompleted))));
                return d;
            });
        }

        public static IConnectableObservable<T> Publish<T>(this IObservable<T> source) {
            return new ConnectableObservable<T>(source);
        }

        // A coroutine on the dispatcher that ends when the source completes.
        public static Coroutine StartAsCoroutine<T>(this IObservable<T> source) {
            return MainThreadDispatcher.Instance.StartCoroutine(AwaitCompletion(source));
        }

        // subscribing

        public static IDisposable Subscribe<T>(this IObservable<T> source, Action<T> onNext) {
            return source.Subscribe(onNext, Throw, Nop);
        }

        public static IDisposable Subscribe<T>(this IObservable<T> source, Action<T> onNext, Action onCompleted) {
            return source.Subscribe(onNext, Throw, onCompleted);
        }

        public static IDisposable Subscribe<T>(this IObservable<T> source, Action<T> onNext, Action<Exception> onError, Action onCompleted) {
            return source.Subscribe(new AnonymousObserver<T>(onNext, onError, onCompleted));
        }

        // coroutines

        static IEnumerator EveryCycle(IObserver<long> observer, BooleanDisposable c) {
            long count = 0;
            while (true) {
                yield return null;
                if (c.IsDisposed) yield break;
                observer.OnNext(count++);
            }
        }

        static IEnumerator NextFrameCore(IObserver<Unit> observer, BooleanDisposable c) {
            yield return null;
            if (c.IsDisposed) yield break;
            observer.OnNext(Unit.Default);
            observer.OnCompleted();
        }

        /// <summary>
        /// An exception from the wrapped coroutine is not caught here; it leaves this wrapper, so
        /// the observer never gets OnError or any other call, where UniRx reports it through
        /// OnError.
        /// </summary>
        static IEnumerator WrapEnumerator(IEnumerator coroutine, IObserver<Unit> observer, BooleanDisposable c) {
            while (!c.IsDisposed && coroutine.MoveNext()) yield return coroutine.Current;
            if (c.IsDisposed) yield break;
            observer.OnNext(Unit.Default);
            observer.OnCompleted();
        }

        static IEnumerator AwaitCompletion<T>(IObservable<T> source) {
            bool done = false;
            Exception error = null;
            var subscription = source.Subscribe(_ => { }, e => { error = e; done = true; }, () => done = true);
            while (!done) yield return null;
            subscription.Dispose();
            if (error != null) Throw(error);
        }
    }

    // Forwards until the first completion or error, then detaches from its source.
    class AnonymousObservable<T> : IObservable<T> {
        readonly Func<IObserver<T>, IDisposable> subscribe;

        public AnonymousObservable(Func<IObserver<T>, IDisposable> subscribe) { this.subscribe = subscribe; }

        public IDisposable Subscribe(IObserver<T> observer) {
            var sink = new AutoDetachObserver<T>(observer);
            sink.SetUpstream(subscribe(sink));
            return sink;
        }
    }

    class AutoDetachObserver<T> : IObserver<T>, IDisposable {
        readonly IObserver<T> observer;
        IDisposable upstream;
        bool isDisposed;

        public AutoDetachObserver(IObserver<T> observer) { this.observer = observer; }

        public void SetUpstream(IDisposable d) {
            if (isDisposed) d.Dispose();
            else upstream = d;
        }

        public void OnNext(T value) {
            if (!isDisposed) observer.OnNext(value);
        }

        public void OnError(Exception e) {
            if (isDisposed) return;
            isDisposed = true;
            try { observer.OnError(e); } finally { DisposeUpstream(); }
        }

        public void OnCompleted() {
            if (isDisposed) return;
            isDisposed = true;
            try { observer.OnCompleted(); } finally { DisposeUpstream(); }
        }

        public void Dispose() {
            if (isDisposed) return;
            isDisposed = true;
            DisposeUpstream();
        }

        void DisposeUpstream() {
            if (upstream != null) upstream.Dispose();
            upstream = null;
        }
    }

    class AnonymousObserver<T> : IObserver<T> {
        readonly Action<T> onNext;
        readonly Action<Exception> onError;
        readonly Action onCompleted;
        bool isStopped;

        public AnonymousObserver(Action<T> onNext, Action<Exception> onError, Action onCompleted) {
            this.onNext = onNext;
            this.onError = onError;
            this.onCompleted = onCompleted;
        }

        public void OnNext(T value) { if (!isStopped) onNext(value); }
        public void OnError(Exception e) { if (isStopped) return; isStopped = true; onError(e); }
        public void OnCompleted() { if (isStopped) return; isStopped = true; onCompleted(); }
    }
}
