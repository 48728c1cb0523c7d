using System.Reflection;

using UnityEngine;

internal static class IAPManagerHelper
{
  #region Third-Party Helpers
  /// <summary>
  /// Call the method on this object, support crossplatform,
  ///   *  MethodName_<Platform> will be called if it exist.
  ///   *  Else MethodName will be called.
  ///   *  If both method are'nt not exist, return null.
  /// </summary>
  public static object CrossPlatformCall(this object obj, string methodName, params object[] parameters)
  {
    var flags = BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

    var type = obj.GetType();
    // The platform variant is tried first, e.g. "_GetProduct_IPhonePlayer", among members declared
    // on this type only. The fallback is a public lookup by plain name.
    var mi = type.GetMethod(methodName + "_" + Application.platform, flags) ?? type.GetMethod(methodName);

    if (mi != null)
      return mi.Invoke(obj, parameters);
    return null;
  }
  
  public static T CrossPlatformCall<T>(this object obj, string methodName, params object[] parameters)
  {
    object result = CrossPlatformCall(obj, methodName, parameters);

    // A null result or one of another type becomes default(T).
    if (result is T)
      return (T)result;
    else
      return default(T);
  }
  #endregion
}
