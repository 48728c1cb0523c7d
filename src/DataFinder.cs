using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Object = UnityEngine.Object;

/// <summary>
/// Finds the scene component that implements a data interface, and keeps it until it is destroyed.
/// </summary>
public static class DataFinder
{
    static readonly Dictionary<Type, Object> _cache = new Dictionary<Type, Object>();

    public static T Cached<T>() where T : class
    {
        Object found;
        if (!_cache.TryGetValue(typeof(T), out found) || !found) {
            found = Object.FindObjectsOfType(typeof(MonoBehaviour)).FirstOrDefault(o => o is T);
            if (!found)
                Debug.LogError(string.Format("No component implementing `{0}' found!", typeof(T)));
            _cache[typeof(T)] = found;
        }
        return found as T;
    }
}
