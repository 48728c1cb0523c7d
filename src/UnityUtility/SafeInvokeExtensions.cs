using System;

namespace UnityUtility
{
    /// <summary>
    /// Invokes a delegate only when it is not null.
    /// </summary>
    public static class SafeInvokeExtensions
    {
        public static void SafeInvoke(this Action action)
        {
            if (action != null)
                action();
        }

        public static void SafeInvoke<T>(this Action<T> action, T arg)
        {
            if (action != null)
                action(arg);
        }
    }
}
