using System.Collections.Generic;

namespace UniArchives
{
    public static class DictionaryExtensions
    {
        /// <summary>
        /// On Dictionary itself, so it is chosen over .NET's IReadOnlyDictionary extension.
        /// </summary>
        public static TValue GetValueOrDefault<TKey, TValue>(this Dictionary<TKey, TValue> dict, TKey key, TValue defaultValue)
        {
            TValue value;
            return dict.TryGetValue(key, out value) ? value : defaultValue;
        }
    }
}
