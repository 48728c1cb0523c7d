/*
 * By sets a range relative to the target's value at the time of the call: with Target at 2 and
 * amount 3, From becomes 2 and To becomes 5. Calling it before the tween starts fixes the start
 * point at that moment.
 */
using UnityEngine;

namespace RxTween {
    public static class LerpTweenExtensions {
        public static void By(this LerpTween<float> tween, float amount) {
            tween.From = tween.Target.Value;
            tween.To = tween.Target.Value + amount;
        }

        public static void By(this LerpTween<Vector2> tween, Vector2 amount) {
            tween.From = tween.Target.Value;
            tween.To = tween.Target.Value + amount;
        }

        public static void By(this LerpTween<Vector3> tween, Vector3 amount) {
            tween.From = tween.Target.Value;
            tween.To = tween.Target.Value + amount;
        }

        public static void By(this LerpTween<Color> tween, Color amount) {
            tween.From = tween.Target.Value;
            tween.To = tween.Target.Value + amount;
        }
    }
}
