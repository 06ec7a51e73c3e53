using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Linq;
using Jalbeno.Core.Interfaces;
using Jalbeno.DataClasses.Perso;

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

        /// <summary>
        /// The collection of the master data, read once (its parameterless constructor loads it) and kept until the
        /// data cache is cleared.
        /// </summary>
        public static TCollection GetData_C<TCollection>(this IBasicCache cache, ts_BasicData data) where TCollection : new()
        {
            return ts_evt.DataCache.Get("BasicData." + (int)data + "." + typeof(TCollection).FullName, () => new TCollection());
        }

        public static T GetDataByPK<T>(this IBasicCache cache, ts_BasicData data, int id) where T : ts_DataObject, new()
        {
            return DataObjectCache.Get<T>(id);
        }

        public static T GetDataByPrimaryKeyOrDefault<T>(this IBasicCache cache, ts_BasicData data, int id) where T : ts_DataObject, new()
        {
            return DataObjectCache.Get<T>(id);
        }

        /// <summary>
        /// The shift type whose code is the character, e.g. "U".
        /// </summary>
        public static ts_DataAZTypen GetTimeAccountByChar(this IBasicCache cache, string code)
        {
            return DataObjectCache.All<ts_DataAZTypen>().FirstOrDefault(t => string.Equals(t.Code, code, StringComparison.OrdinalIgnoreCase));
        }
    }
}
