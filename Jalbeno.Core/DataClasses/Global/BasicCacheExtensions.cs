using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Linq;
using Jalbeno.Core.Interfaces;

namespace Jalbeno.DataClasses.Global
{
    /// <summary>
    /// The master data lists of the basic cache: each read once from the database by its collection class
    /// (a constructor taking the connection) and kept until removed.
    /// </summary>
    public static class BasicCacheExtensions
    {
        private static readonly ConcurrentDictionary<ts_BasicData, object> s_lists = new ConcurrentDictionary<ts_BasicData, object>();

        public static T GetData_C<T>(this IBasicCache cache, ts_BasicData data)
        {
            return (T)s_lists.GetOrAdd(data, d => Activator.CreateInstance(typeof(T), ts_evt.aktConnection));
        }

        /// <summary>
        /// The list of the master data, read once and kept in the data cache until the caches are cleared.
        /// </summary>
        public static T GetData_C<T>(this IBasicCache basicCache, ts_DataClasses dataClass) where T : new()
        {
            return ts_evt.DataCache.Get("BasicCache." + dataClass, () => new T());
        }

        public static void Remove(this IBasicCache cache, ts_BasicData data)
        {
            s_lists.TryRemove(data, out _);
        }
    }
}
