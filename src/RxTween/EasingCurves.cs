/*
 * Maps normalized progress t, expected in 0 to 1, to an eased value for tweens. The public curves
 * are thin presets over the Core helpers: the power family picks an exponent from 2 to 5, Back
 * passes an overshoot amount of 1.7, and Elastic passes amplitude 1 and period 0.3. The curves
 * send 0 to 0 and 1 to 1, except where noted on ElasticInOutCore. Back and Elastic leave the 0 to
 * 1 range between the ends.
 */
using UnityEngine;

namespace RxTween {
    /*
     * Easing functions specify the rate of change of a parameter over time.
     */
    public static class EasingCurves {
        const float TWO_PI = Mathf.PI * 2;

        public static float Linear(float t) {
            return t;
        }

        public static float QuadraticIn(float t) {
            return PowerIn(t, 2);
        }

        public static float QuadraticOut(float t) {
            return PowerOut(t, 2);
        }

        public static float QuadraticInOut(float t) {
            return PowerInOut(t, 2);
        }

        public static float CubicIn(float t) {
            return PowerIn(t, 3);
        }

        public static float CubicOut(float t) {
            return PowerOut(t, 3);
        }

        public static float CubicInOut(float t) {
            return PowerInOut(t, 3);
        }

        public static float QuarticIn(float t) {
            return PowerIn(t, 4);
        }

        public static float QuarticOut(float t) {
            return PowerOut(t, 4);
        }

        public static float QuarticInOut(float t) {
            return PowerInOut(t, 4);
        }

        public static float QuinticIn(float t) {
            return PowerIn(t, 5);
        }

        public static float QuinticOut(float t) {
            return PowerOut(t, 5);
        }

        public static float QuinticInOut(float t) {
            return PowerInOut(t, 5);
        }

        public static float SinusoidalIn(float t) {
            return 1 - Mathf.Cos(t * Mathf.PI / 2);
        }

        public static float SinusoidalOut(float t) {
            return Mathf.Sin(t * Mathf.PI / 2);
        }

        /// <summary>
        /// A half cosine wave, shifted and scaled: t=0 gives (1-1)*-0.5=0, t=0.5 gives 0.5, and t=1
        /// gives (-1-1)*-0.5=1.
        /// </summary>
        public static float SinusoidalInOut(float t) {
            return (Mathf.Cos(t * Mathf.PI) - 1) * -0.5f;
        }

        public static float BackIn(float t) {
            return BackInCore(t, 1.7f);
        }

        public static float BackOut(float t) {
            return BackOutCore(t, 1.7f);
        }

        public static float BackInOut(float t) {
            return BackInOutCore(t, 1.7f);
        }

        public static float ElasticIn(float t) {
            return ElasticInCore(t, 1, 0.3f);
        }

        public static float ElasticOut(float t) {
            return ElasticOutCore(t, 1, 0.3f);
        }

        public static float ElasticInOut(float t) {
            return ElasticInOutCore(t, 1, 0.3f);
        }

        #region Core

        static float PowerIn(float t, float power) {
            return Mathf.Pow(t, power);
        }

        static float PowerOut(float t, float power) {
            return 1 - Mathf.Pow(1 - t, power);
        }

        /// <summary>
        /// Doubles t so each half of the range runs a full power curve scaled by one half. For the
        /// quadratic case, t=0.25 becomes 0.5 and gives 0.25*0.5=0.125, and t=0.75 becomes 1.5 and
        /// gives 1-0.25*0.5=0.875.
        /// </summary>
        static float PowerInOut(float t, float power) {
            t *= 2;
            if (t < 1) {
                return Mathf.Pow(t, power) * 0.5f;
            } else {
                return 1 - Mathf.Abs(Mathf.Pow(2 - t, power)) * 0.5f;
            }
        }

        /// <summary>
        /// Dips below zero before rising: with amount 1.7, t=0.5 gives (2.7*0.5-1.7)*0.25=-0.0875,
        /// and t=1 gives exactly 1.
        /// </summary>
        static float BackInCore(float t, float amount) {
            return ((amount + 1) * t - amount) * t * t;
        }

        static float BackOutCore(float t, float amount) {
            t -= 1;
            return ((amount + 1) * t + amount) * t * t + 1;
        }

        static float BackInOutCore(float t, float amount) {
            // The amount is multiplied by 1.525, so 1.7 becomes 2.5925, before the range is split
            // into halves the same way as in PowerInOut.
            amount *= 1.525f;
            t *= 2;
            if (t < 1) {
                return ((amount + 1) * t - amount) * t * t * 0.5f;
            } else {
                t -= 2;
                return (((amount + 1) * t + amount) * t * t + 2) * 0.5f;
            }
        }

        static float ElasticInCore(float t, float amplitude, float period) {
            // Endpoints are returned exactly, so the tween lands on 0 and 1 without the residue of
            // about 0.001 that the exponential factor leaves at t=0.
            if (t == 0) {
                return 0;
            }
            if (t == 1) {
                return 1;
            }
            // Asin(1/amplitude) needs an amplitude of at least 1, or a becomes NaN. With amplitude
            // 1 and period 0.3, a is 0.3/(2π)*π/2=0.075, a quarter period.
            float a = period / TWO_PI * Mathf.Asin(1 / amplitude);
            t -= 1;
            return -(Mathf.Pow(2, 10 * t) * Mathf.Sin((t - a) * TWO_PI / period) * amplitude);
        }

        static float ElasticOutCore(float t, float amplitude, float period) {
            if (t == 0) {
                return 0;
            }
            if (t == 1) {
                return 1;
            }
            float a = period / TWO_PI * Mathf.Asin(1 / amplitude);
            return Mathf.Pow(2, -10 * t) * Mathf.Sin((t - a) * TWO_PI / period) * amplitude + 1;
        }

        static float ElasticInOutCore(float t, float amplitude, float period) {
            // There are no exact endpoint branches here, so at t=0 and t=1 the result differs from
            // 0 and 1 by at most the roughly 0.0005 left by the halved exponential factor.
            float a = period / TWO_PI * Mathf.Asin(1 / amplitude);
            t *= 2;
            if (t < 1) {
                t -= 1;
                return -(Mathf.Pow(2, 10 * t) * Mathf.Sin((t - a) * TWO_PI / period) * amplitude) * 0.5f;
            } else {
                t -= 1;
                return Mathf.Pow(2, -10 * t) * Mathf.Sin((t - a) * TWO_PI / period) * amplitude * 0.5f + 1;
            }
        }

        #endregion
    }
}
