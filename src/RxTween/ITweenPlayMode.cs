/*
 * A play mode turns the stream of tween progress values it is given into another stream.
 */
using System;

namespace RxTween {
    public interface ITweenPlayMode {
        IObservable<float> Apply(IObservable<float> updateSequence);
    }
}
