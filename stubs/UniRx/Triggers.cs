// Stand-in for UniRx.Triggers' update and destroy triggers (outside code, not served by any registry).
using System;
using UnityEngine;

namespace UniRx.Triggers {
    public class ObservableUpdateTrigger : MonoBehaviour {
        Subject<Unit> update;

        void Update() {
            if (update != null) update.OnNext(Unit.Default);
        }

        void OnDestroy() {
            if (update != null) update.OnCompleted();
        }

        public IObservable<Unit> UpdateAsObservable() {
            return update ?? (update = new Subject<Unit>());
        }
    }

    public class ObservableDestroyTrigger : MonoBehaviour {
        CompositeDisposable disposables;

        /// <summary>
        /// If OnDestroy ran before anything was added, a later item lands in a new container that
        /// is never disposed, where UniRx disposes it at once.
        /// </summary>
        public void AddDisposableOnDestroy(IDisposable disposable) {
            (disposables ?? (disposables = new CompositeDisposable())).Add(disposable);
        }

        void OnDestroy() {
            if (disposables != null) disposables.Dispose();
        }
    }

    public static class ObservableTriggerExtensions {
        public static IObservable<Unit> UpdateAsObservable(this Component component) {
            var trigger = component.GetComponent<ObservableUpdateTrigger>();
            if (trigger == null) trigger = component.gameObject.AddComponent<ObservableUpdateTrigger>();
            return trigger.UpdateAsObservable();
        }
    }
}
