/*
 * Exposes the y of a transform's local position and the z of its local Euler angles as readable
 * tweenables, each read and written live through the captured transform.
 */
using UnityEngine;

namespace RxTween {
    public static class TransformTweenableExtensions {
        public static IReadableTweenable<float> TweenableLocalPositionY(this Transform transform) {
            return Tweenable.Create(() => transform.localPosition.y, y => {
                // Vector3 is a struct, so the copy is changed and then assigned back.
                var p = transform.localPosition;
                p.y = y;
                transform.localPosition = p;
            });
        }

        public static IReadableTweenable<float> TweenableLocalRotationEulerZ(this Transform transform) {
            return Tweenable.Create(() => transform.localEulerAngles.z, z => {
                var e = transform.localEulerAngles;
                e.z = z;
                transform.localEulerAngles = e;
            });
        }
    }
}
