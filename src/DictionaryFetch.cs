/*
 * Reads a dictionary value without throwing on a missing key, returning either a fallback from the
 * caller or null or default. The fallback delegate runs only when the key is absent, and nothing
 * is written to the dictionary.
 */
using System;
using System.Collections;
using System.Collections.Generic;

public static class DictionaryFetch
{
  public static object Fetch(this IDictionary dict, object key, Func<object> defaultValue)
  {
    return dict.Contains(key) ? dict[key] : defaultValue();
  }

  public static object Fetch(this IDictionary dict, object key)
  {
    return dict.Contains(key) ? dict[key] : null;
  }

  public static TValue Fetch<TKey, TValue>(this IDictionary<TKey, TValue> dict, TKey key, Func<TValue> defaultValue)
  {
    TValue value;
    return dict.TryGetValue(key, out value) ? value : defaultValue();
  }

  public static TValue Fetch<TKey, TValue>(this IDictionary<TKey, TValue> dict, TKey key)
  {
    TValue value;
    return dict.TryGetValue(key, out value) ? value : default(TValue);
  }
}
