using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Linq;
using Jalbeno.Core.Interfaces;

namespace Jalbeno.DataClasses.Global
{
    /// <summary>
    /// The master data lists of the basic cache by their data class.
    /// </summary>
    public static class BasicCacheExtensions
    {
        /// <summary>
        /// The list of the master data, read once and kept in the data cache until the caches are cleared.
        /// </summary>
        public static T GetData_C<T>(this IBasicCache basicCache, ts_DataClasses dataClass) where T : new()
        {
            return ts_evt.DataCache.Get("BasicCache." + dataClass, () => new T());
        }
    }
}
