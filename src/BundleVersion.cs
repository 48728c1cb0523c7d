/*
 * Exposes the app's version name through a static property backed by an implementation chosen in
 * the static constructor, which always picks the Android one. That implementation walks Java
 * objects over JNI on every read, with no caching.
 */
using UnityEngine;

public static class BundleVersion
{
    private static IImpl _impl;

    static BundleVersion()
    {
        _impl = new AndroidImpl();
    }

    public static string bundleVersion
    {
        get { return _impl.bundleVersion; }
    }

    private interface IImpl
    {
        string bundleVersion { get; }
    }

    private class DefaultImpl : IImpl
    {
        public string bundleVersion
        {
            get { return null; }
        }
    }

    private class AndroidImpl : IImpl
    {
        public string bundleVersion
        {
            get
            {
                // Goes from UnityPlayer's current activity to the application context, then asks
                // its PackageManager for this package's PackageInfo and reads its versionName
                // field.
                var jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
                var currentActivity = jc.GetStatic<AndroidJavaObject>("currentActivity");
                var context = currentActivity.Call<AndroidJavaObject>("getApplicationContext");
                var packageManager = context.Call<AndroidJavaObject>("getPackageManager");
                var packageName = context.Call<string>("getPackageName");
                var getActivities = packageManager.GetStatic<int>("GET_ACTIVITIES");
                var packageInfo = packageManager.Call<AndroidJavaObject>("getPackageInfo", packageName, getActivities);
                return packageInfo.Get<string>("versionName");
            }
        }
    }
}
