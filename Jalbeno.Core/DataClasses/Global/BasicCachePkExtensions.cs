using System;
using System.Collections.Generic;
using System.Linq;
using Jalbeno.Core.Interfaces;

namespace Jalbeno.DataClasses.Global
{
    public static class BasicCachePkExtensions
    {
        /// <summary>
        /// The rows of that kind of master data whose keys are among the keys.
        /// </summary>
        public static IEnumerable<T> GetEnumerableDataForPks<T>(this IBasicCache cache, ts_BasicData data, IEnumerable<int> pks) where T : ts_DataObject, new()
        {
            var keys = new HashSet<int>(pks ?? Enumerable.Empty<int>());
            if (keys.Count == 0)
                return Enumerable.Empty<T>();
            return ts_DataObject.Load<T>(ts_evt.aktConnection).Where(item => keys.Contains(Convert.ToInt32(ts_DataIdentity.KeyOf(item))));
        }
    }
}
