// Stand-in for Unity's Application, RuntimePlatform and SystemLanguage (engine, not served by any registry).
using System;
using System.IO;

namespace UnityEngine {
    public enum RuntimePlatform {
        Android = 11
    }

    public enum SystemLanguage {
        Afrikaans, Arabic, Basque, Belarusian, Bulgarian, Catalan, Chinese, Czech, Danish, Dutch, English, Estonian,
        Faroese, Finnish, French, German, Greek, Hebrew, Hungarian, Icelandic, Indonesian, Italian, Japanese, Korean,
        Latvian, Lithuanian, Norwegian, Polish, Portuguese, Romanian, Russian, SerboCroatian, Slovak, Slovenian,
        Spanish, Swedish, Thai, Turkish, Ukrainian, Vietnamese, ChineseSimplified, ChineseTraditional, Unknown
    }

    public static class Application {
        public static int targetFrameRate = -1;

        // The folder is UNITY_DATA_PATH when set, else a folder under the system temp dir.
        public static string persistentDataPath {
            get {
                var path = Environment.GetEnvironmentVariable("UNITY_DATA_PATH");
                if (string.IsNullOrEmpty(path)) path = Path.Combine(Path.GetTempPath(), "UnityPersistentData");
                Directory.CreateDirectory(path);
                return path;
            }
        }

        public static SystemLanguage systemLanguage { get { return Host.systemLanguage; } }

        /// <summary>
        /// Android here whatever machine runs the code.
        /// </summary>
        public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }

        public static bool isEditor { get { return false; } }

        /// <summary>
        /// No browser or app is opened here, unlike Unity; the URL is only logged and stored.
        /// </summary>
        public static void OpenURL(string url) {
            Debug.Log("OpenURL: " + url);
            Host.openedURL = url;
        }

        public static void LoadLevelAdditive(string name) {
            Debug.Log("LoadLevelAdditive: " + name);
            if (Host.loadLevelAdditive != null) Host.loadLevelAdditive(name);
        }
    }
}
