// Stand-in for UnityEngine's Time, coroutines (Coroutine, YieldInstruction, WaitForSeconds) and AsyncOperation.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine {
    public static class Time {
        internal static double _time, _unscaled;
        internal static int _frame;
        internal static float _delta, _scale = 1f;
        public const float step = 1f / 60f;

        public static float time { get { return (float)_time; } }
        public static float deltaTime { get { return _delta; } }
        public static float realtimeSinceStartup { get { return (float)_unscaled; } }
        public static int frameCount { get { return _frame; } }
        public static float timeScale { get { return _scale; } set { _scale = value; } }
    }

    public class YieldInstruction { }

    public class AsyncOperation : YieldInstruction {
    }

    public sealed class WaitForSeconds : YieldInstruction {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    // Runs an IEnumerator on the frame loop: null waits a frame, WaitForSeconds waits game time,
    // a nested IEnumerator runs to its end first, a Coroutine waits for that coroutine to finish.
    public sealed class Coroutine : YieldInstruction {
        internal readonly MonoBehaviour owner;
        internal bool done;
        readonly Stack<IEnumerator> _stack = new Stack<IEnumerator>();
        object _wait;
        double _until;
        int _frame;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine) {
            this.owner = owner;
            _stack.Push(routine);
        }

        internal bool ready {
            get {
                if (_wait is Coroutine) return ((Coroutine)_wait).done;
                return _frame < Time._frame && Time._time >= _until;
            }
        }

        internal void Step() {
            while (_stack.Count > 0) {
                var e = _stack.Peek();
                bool more;
                try {
                    more = e.MoveNext();
                } catch (Exception ex) {
                    Debug.LogException(ex);
                    break;
                }
                if (!more) { _stack.Pop(); continue; }
                var y = e.Current;
                if (y is IEnumerator) { _stack.Push((IEnumerator)y); continue; }
                _wait = y;
                _frame = Time._frame;
                // Any other yielded value, an AsyncOperation included, waits only until the next
                // frame here, where Unity waits for the operation to finish.
                _until = y is WaitForSeconds ? Time._time + ((WaitForSeconds)y).seconds : 0;
                return;
            }
            done = true;
            Host.coroutines.Remove(this);
        }
    }
}
