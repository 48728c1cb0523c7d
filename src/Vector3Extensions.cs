using UnityEngine;

/// <summary>
/// Global rather than in UnityUtility, because Cloud.cs calls ReplaceX with only `using UnityEngine'.
/// </summary>
public static class Vector3Extensions
{
    public static Vector3 ReplaceX(this Vector3 v, float x)
    {
        return new Vector3(x, v.y, v.z);
    }
}
