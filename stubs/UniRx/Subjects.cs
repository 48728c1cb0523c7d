// Stand-in for UniRx's Subject, ReactiveProperty and connectable observables (outside code, not served by any registry).
using System;
using System.Collections.Generic;

namespace UniRx {
    public class Subject<T> : IObservable<T>, IObserver<T>, IDisposable {
        List<IObserver<T>> observers = new List<IObserver<T>>();
        bool isStopped;
        Exception error;

        public void OnNext(T value) {
            if (isStopped) return;
            foreach (var o in observers.ToArray()) o.OnNext(value);
        }

        public void OnError(Exception e) {
            if (isStopped) return;
            error = e;
            foreach (var o in Stop()) o.OnError(e);
        }

        public void OnCompleted() {
            if (isStopped) return;
            foreach (var o in Stop()) o.OnCompleted();
        }

        IObserver<T>[] Stop() {
            isStopped = true;
            var all = observers.ToArray();
            observers.Clear();
            return all;
        }

        public IDisposable Subscribe(IObserver<T> observer) {
            if (isStopped) {
                if (error != null) observer.OnError(error);
                else if (observers != null) observer.OnCompleted();
                return Disposable.Empty;
            }
            observers.Add(observer);
            return Disposable.Create(() => observers.Remove(observer));
        }

        // A disposed subject no longer notifies anyone.
        public void Dispose() {
            // Later calls to OnNext, OnError, OnCompleted and Subscribe return quietly here, and
            // Subscribe gives Disposable.Empty; UniRx throws ObjectDisposedException for them
            // instead.
            isStopped = true;
            observers = null;
        }
    }

    public interface IReadOnlyReactiveProperty<T> : IObservable<T> {
    }

    // Sends its current value to each new subscriber, then every change.
    public class ReactiveProperty<T> : IReadOnlyReactiveProperty<T>, IDisposable {
        T value;
        Subject<T> publisher = new Subject<T>();
        bool isDisposed;

        public ReactiveProperty(T initialValue) {
            value = initialValue;
        }

        public T Value {
            get { return value; }
            set {
                if (EqualityComparer<T>.Default.Equals(this.value, value)) return;
                this.value = value;
                if (!isDisposed) publisher.OnNext(value);
            }
        }

        public IDisposable Subscribe(IObserver<T> observer) {
            if (isDisposed) {
                observer.OnCompleted();
                return Disposable.Empty;
            }
            var subscription = publisher.Subscribe(observer);
            observer.OnNext(value);
            return subscription;
        }

        public void Dispose() {
            if (isDisposed) return;
            isDisposed = true;
            publisher.OnCompleted();
        }

        public override string ToString() { return value == null ? "null" : value.ToString(); }
    }

    public interface IConnectableObservable<T> : IObservable<T> {
        IDisposable Connect();
    }

    class ConnectableObservable<T> : IConnectableObservable<T> {
        readonly IObservable<T> source;
        readonly Subject<T> subject = new Subject<T>();
        IDisposable connection;

        public ConnectableObservable(IObservable<T> source) { this.source = source; }

        public IDisposable Connect() {
            if (connection == null) {
                var subscription = source.Subscribe(subject);
                connection = Disposable.Create(() => {
                    subscription.Dispose();
                    connection = null;
                });
            }
            return connection;
        }

        public IDisposable Subscribe(IObserver<T> observer) { return subject.Subscribe(observer); }
    }
}
