using UnityEngine;

namespace UnityUtility
{
    /// <summary>
    /// Gives the one scene instance of T, found on first use and again after it is destroyed.
    /// </summary>
    public class SingletonMonoBehaviour<T> : MonoBehaviour where T : MonoBehaviour
    {
        static T _sharedInstance;

        public static T SharedInstance
        {
            get
            {
                if (!_sharedInstance)
                {
                    _sharedInstance = FindObjectOfType<T>();
                    if (!_sharedInstance)
                        Debug.LogError(string.Format("No instance of `{0}' found!", typeof(T)));
                }
                return _sharedInstance;
            }
        }
    }
}
