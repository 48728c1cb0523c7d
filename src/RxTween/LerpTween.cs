/*
 * Tweens a readable target between From and To using a lerp the caller supplies. The curve reads
 * both fields on every evaluation, so changing them after construction changes later frames.
 */
using System;
using UnityEngine;
using UniRx;

namespace RxTween {
    public class LerpTween<T> : Tween<T> {
        T from;
        T to;

        public IReadableTweenable<T> Target { get { return (IReadableTweenable<T>)base.Target; } }

        public T From { get { return from; } set { from = value; } }
        public T To { get { return to; } set { to = value; } }

        public LerpTween(IReadableTweenable<T> target, Func<T, T, float, T> lerp)
            : this(target, lerp, new LerpTween<T>[1]) {
        }

        /// <summary>
        /// The one-slot array lets the base-constructor lambda reach this instance, which does not
        /// exist yet when the lambda is built.
        /// </summary>
        LerpTween(IReadableTweenable<T> target, Func<T, T, float, T> lerp, LerpTween<T>[] self)
            : base(target, t => lerp(self[0].from, self[0].to, t)) { // closure
            self[0] = this;
        }
    }
}
