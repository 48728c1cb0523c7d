// Stand-in for the Android native plugin's SA_Singleton (outside code, not served by any registry).
using UnityEngine;

// A plain object made on first use and dropped by Host.Reset (no GameObject: the social services'
// finalizers reach it from the finalizer thread).
public abstract class SA_Singleton<T> where T : SA_Singleton<T>, new() {
    static T _instance;

    static SA_Singleton() {
        Host.onReset += () => _instance = null;
    }

    public static T instance {
        get { return _instance ?? (_instance = new T()); }
    }
}
