using System.Collections.Generic;
using Jalbeno.Core.Interfaces;

namespace Jalbeno.DataClasses.Global
{
    public static class DataCacheExtensions
    {
        public static T GetDataNew<TC, T>(this IDataCache cache) where T : ts_DataObject, new()
        {
            return new T();
        }

        public static bool IsInCache<TC, T>(this IDataCache cache, int? id) where T : ts_DataObject
        {
            return id.HasValue && DataObjectCache.Contains<T>(id.Value);
        }

        public static void AddRangeDataClass<T>(this IDataCache cache, IEnumerable<T> items) where T : ts_DataObject
        {
            foreach (var item in items)
            {
                DataObjectCache.Merge(item);
            }
        }
    }
}
