using System.Collections.Generic;
using System.Linq;
using Jalbeno.Core.Interfaces;

namespace Jalbeno.DataClasses.Global
{
    public static class DataCacheExtensions
    {
        /// <summary>
        /// A new, unsaved object of T for the collection TC.
        /// </summary>
        public static T GetDataNew<TC, T>(this IDataCache cache) where T : new()
        {
            return new T();
        }

        /// <summary>
        /// Adds the data objects to the cache by their key (see IDataCache.GetDataByPK); one already there stays.
        /// </summary>
        public static void AddRangeDataClass<T>(this IDataCache cache, IEnumerable<T> items) where T : ts_DataObject
        {
            foreach (var item in items)
            {
                cache.Get(ts_DataIdentity.CacheKey(typeof(T), ts_DataIdentity.KeyOf(item)), () => item);
            }
        }

        public static bool IsInCache<TC, T>(this IDataCache cache, int? id) where T : ts_DataObject
        {
            return id.HasValue && DataObjectCache.Contains<T>(id.Value);
        }
    }
}
