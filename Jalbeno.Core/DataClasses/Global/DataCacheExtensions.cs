using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Jalbeno.Core.Interfaces;

namespace Jalbeno.DataClasses.Global
{
    public static class DataCacheExtensions
    {
        /// <summary>
        /// Adds the data objects to the cache by their key; one already there stays.
        /// </summary>
        public static void AddRangeDataClass<T>(this IDataCache cache, IEnumerable<T> items) where T : ts_DataObject
        {
            var table = typeof(T).GetCustomAttribute<TableAttribute>();
            var key = typeof(T).GetProperties().Single(p => p.Name.Equals(table.Key, System.StringComparison.OrdinalIgnoreCase));
            foreach (var item in items)
            {
                cache.Get(typeof(T).FullName + ":" + key.GetValue(item), () => item);
            }
        }
    }
}
