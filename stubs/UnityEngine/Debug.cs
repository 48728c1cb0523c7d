// Stand-in for Unity's Debug (engine, not served by any registry): writes to standard output.
using System;

namespace UnityEngine {
    public static class Debug {
        /// <summary>
        /// Always true here, whereas Unity answers false in release player builds.
        /// </summary>
        public static bool isDebugBuild { get { return true; } }

        public static void Log(object message, Object context = null) {
            Console.WriteLine(message);
        }

        public static void LogWarning(object message, Object context = null) {
            Console.WriteLine("Warning: " + message);
        }

        public static void LogError(object message, Object context = null) {
            Console.WriteLine("Error: " + message);
        }

        public static void LogException(Exception exception, Object context = null) {
            Console.WriteLine("Exception: " + exception);
        }
    }
}
