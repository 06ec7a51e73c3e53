using System.Collections.Generic;

namespace Jalbeno.Framework.Extensions
{
    public static class DictionaryExtensions
    {
        /// <summary>
        /// The value of the key, or the default when the key is null or missing.
        /// </summary>
        public static TValue GetOrDefault<TKey, TValue>(this IDictionary<TKey, TValue> dictionary, TKey key)
        {
            TValue value;
            return key != null && dictionary.TryGetValue(key, out value) ? value : default(TValue);
        }
    }
}
