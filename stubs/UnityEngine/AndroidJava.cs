// Stand-in for Unity's AndroidJavaClass/AndroidJavaObject (engine, not served by any registry): a small model of the device's Java side.
using System;
using System.Collections.Generic;

namespace UnityEngine {
    public class AndroidJavaException : Exception {
        public AndroidJavaException(string message) : base(message) {
        }
    }

    // The device answers the calls the game makes: the current activity, its context, package
    // name and package manager, and the package info (versionName) of this app. The package name
    // comes from ANDROID_PACKAGE_NAME and the versionName from ANDROID_VERSION_NAME.
    public class AndroidJavaObject : IDisposable {
        readonly string className;
        readonly Dictionary<string, object> fields = new Dictionary<string, object>();

        /// <summary>
        /// The constructor arguments are ignored and no Java object is made, unlike Unity, which
        /// calls the matching Java constructor.
        /// </summary>
        public AndroidJavaObject(string className, params object[] args) {
            this.className = className;
        }

        static string Setting(string name, string defaultValue) {
            var value = Environment.GetEnvironmentVariable(name);
            return string.IsNullOrEmpty(value) ? defaultValue : value;
        }

        internal static string packageName { get { return Setting("ANDROID_PACKAGE_NAME", "com.example.cage"); } }

        static object Static(string className, string field) {
            if (className == "com.unity3d.player.UnityPlayer" && field == "currentActivity") return new AndroidJavaObject("android.app.Activity");
            if (className == "android.content.pm.PackageManager" && field == "GET_ACTIVITIES") return 1;
            throw new AndroidJavaException("java.lang.NoSuchFieldError: " + className + "." + field);
        }

        object Invoke(string method, object[] args) {
            switch (method) {
                case "getApplicationContext":
                    return new AndroidJavaObject("android.app.Application");
                case "getPackageName":
                    return packageName;
                case "getPackageManager":
                    return new AndroidJavaObject("android.content.pm.PackageManager");
                case "getPackageInfo":
                    if ((string)args[0] != packageName) throw new AndroidJavaException("android.content.pm.PackageManager$NameNotFoundException: " + args[0]);
                    var info = new AndroidJavaObject("android.content.pm.PackageInfo");
                    info.fields["packageName"] = packageName;
                    info.fields["versionName"] = Setting("ANDROID_VERSION_NAME", "1.0.0");
                    return info;
            }
            throw new AndroidJavaException("java.lang.NoSuchMethodError: " + className + "." + method);
        }

        public T Call<T>(string methodName, params object[] args) {
            return (T)Invoke(methodName, args);
        }

        public T Get<T>(string fieldName) {
            object value;
            if (!fields.TryGetValue(fieldName, out value)) throw new AndroidJavaException("java.lang.NoSuchFieldError: " + className + "." + fieldName);
            return (T)value;
        }

        public T GetStatic<T>(string fieldName) {
            return (T)Static(className, fieldName);
        }

        /// <summary>
        /// Nothing is released here, unlike Unity, which frees the Java reference.
        /// </summary>
        public void Dispose() {
        }
    }

    public class AndroidJavaClass : AndroidJavaObject {
        public AndroidJavaClass(string className) : base(className) {
        }
    }
}
