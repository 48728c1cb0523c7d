// Stand-in for UniRx's MainThreadDispatcher and main-thread scheduler (outside code, not served by any registry).
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace UniRx {
    // Hidden runner, created on first use and again after it was destroyed (e.g. by Host.Reset).
    class MainThreadDispatcher : MonoBehaviour {
        static MainThreadDispatcher instance;
        readonly List<IEnumerator> microCoroutines = new List<IEnumerator>();

        public static MainThreadDispatcher Instance {
            get {
                if (instance == null) {
                    var go = new GameObject("MainThreadDispatcher");
                    DontDestroyOnLoad(go);
                    instance = go.AddComponent<MainThreadDispatcher>();
                }
                return instance;
            }
        }

        // Runs to its first yield at once, then one step per Update; disposing stops it at its next step.
        public static IDisposable StartMicroCoroutine(Func<BooleanDisposable, IEnumerator> routine) {
            var c = new BooleanDisposable();
            var e = routine(c);
            if (e.MoveNext()) Instance.microCoroutines.Add(e);
            return c;
        }

        // Runs the action once dueTime of game time has passed, counted frame by frame.
        public static IDisposable Schedule(TimeSpan dueTime, Action action) {
            var c = new BooleanDisposable();
            Instance.StartCoroutine(DelayAction((float)dueTime.TotalSeconds, action, c));
            return c;
        }

        static IEnumerator DelayAction(float dueTime, Action action, BooleanDisposable c) {
            float elapsed = 0;
            while (true) {
                yield return null;
                if (c.IsDisposed) yield break;
                elapsed += Time.deltaTime;
                if (elapsed >= dueTime) {
                    action();
                    yield break;
                }
            }
        }

        void Update() {
            int n = microCoroutines.Count, alive = 0;
            for (int i = 0; i < n; i++) {
                var routine = microCoroutines[i];
                bool running = false;
                try {
                    running = routine.MoveNext();
                } catch (Exception e) {
                    Debug.LogError(e);
                }
                if (running) microCoroutines[alive++] = routine;
            }
            microCoroutines.RemoveRange(alive, n - alive);
        }
    }
}
