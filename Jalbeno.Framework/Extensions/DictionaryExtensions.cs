using System.Collections.Generic;

namespace Jalbeno.Framework.Extensions
{
    public static class DictionaryExtensions
    {
        /// <summary>
        /// The value of the key, or the default when the key is missing.
        /// </summary>
        public static TValue GetOrDefault<TKey, TValue>(this IDictionary<TKey, TValue> dictionary, TKey key)
        {
            return dictionary.TryGetValue(key, out var value) ? value : default(TValue);
        }
    }
}
