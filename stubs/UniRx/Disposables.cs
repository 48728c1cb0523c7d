// Stand-in for UniRx's Unit, disposables and AddTo (outside code, not served by any registry).
using System;
using System.Collections.Generic;
using UnityEngine;
using UniRx.Triggers;

namespace UniRx {
    public struct Unit {
        public static readonly Unit Default = new Unit();
        public override string ToString() { return "()"; }
    }

    public static class Disposable {
        public static readonly IDisposable Empty = new BooleanDisposable();

        /// <summary>
        /// A null action is accepted here and gives a disposable that does nothing, where UniRx
        /// throws ArgumentNullException.
        /// </summary>
        public static IDisposable Create(Action dispose) {
            return new AnonymousDisposable(dispose);
        }

        class AnonymousDisposable : IDisposable {
            Action dispose;
            public AnonymousDisposable(Action dispose) { this.dispose = dispose; }
            public void Dispose() {
                var d = dispose;
                dispose = null;
                if (d != null) d();
            }
        }
    }

    class BooleanDisposable : IDisposable {
        public bool IsDisposed;
        public void Dispose() { IsDisposed = true; }
    }

    public class CompositeDisposable : IDisposable {
        List<IDisposable> items = new List<IDisposable>();

        public void Add(IDisposable item) {
            // A null item is not rejected here as UniRx does with ArgumentNullException; it is
            // stored, and the later Dispose then fails with a NullReferenceException.
            if (items == null) item.Dispose();
            else items.Add(item);
        }

        public void Dispose() {
            var all = items;
            items = null;
            if (all != null) foreach (var d in all) d.Dispose();
        }
    }

    public class SerialDisposable : IDisposable {
        IDisposable current;
        bool isDisposed;

        public IDisposable Disposable {
            get { return current; }
            set {
                if (isDisposed) {
                    if (value != null) value.Dispose();
                    return;
                }
                var old = current;
                current = value;
                if (old != null) old.Dispose();
            }
        }

        public void Dispose() {
            if (isDisposed) return;
            isDisposed = true;
            var old = current;
            current = null;
            if (old != null) old.Dispose();
        }
    }

    public static class DisposableExtensions {
        public static T AddTo<T>(this T disposable, CompositeDisposable container) where T : IDisposable {
            container.Add(disposable);
            return disposable;
        }

        // Disposed when the component's GameObject is destroyed.
        public static T AddTo<T>(this T disposable, Component component) where T : IDisposable {
            var trigger = component.GetComponent<ObservableDestroyTrigger>();
            if (trigger == null) trigger = component.gameObject.AddComponent<ObservableDestroyTrigger>();
            trigger.AddDisposableOnDestroy(disposable);
            return disposable;
        }
    }
}
