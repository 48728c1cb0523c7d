/*
 * Returns the value stored under a key, first inserting a fallback when the key is missing, so
 * later lookups find it. The fallback delegate runs only on a miss, and on a hit the stored value
 * is returned unchanged.
 */
using System;
using System.Collections;
using System.Collections.Generic;

public static class DictionarySetDefault
{
  public static object SetDefault(this IDictionary dict, object key, Func<object> defaultValue)
  {
    if (dict.Contains(key))
      return dict[key];

    var defaultResult = defaultValue();
    dict.Add(key, defaultResult);
    return defaultResult;
  }

  public static object SetDefault(this IDictionary dict, object key)
  {
    if (dict.Contains(key))
      return dict[key];

    dict.Add(key, null);
    return null;
  }

  public static TValue SetDefault<TKey, TValue>(this IDictionary<TKey, TValue> dict, TKey key, Func<TValue> defaultValue)
  {
    TValue value;
    if (!dict.TryGetValue(key, out value))
    {
      value = defaultValue();
      dict.Add(key, value);
    }

    return value;
  }

  public static TValue SetDefault<TKey, TValue>(this IDictionary<TKey, TValue> dict, TKey key)
  {
    TValue value;
    // On a miss, TryGetValue has already set value to default(TValue), so the value returned is
    // the one just inserted.
    if (!dict.TryGetValue(key, out value))
      dict.Add(key, default(TValue));

    return value;
  }
}
