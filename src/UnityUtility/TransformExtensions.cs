using UnityEngine;

namespace UnityUtility
{
    public static class TransformExtensions
    {
        /// <summary>
        /// Back to the parent's origin: zero position, no rotation, unit scale.
        /// </summary>
        public static void Reset(this Transform transform)
        {
            transform.localPosition = Vector3.zero;
            transform.localRotation = Quaternion.identity;
            transform.localScale = Vector3.one;
        }
    }
}
