using System.Collections.Generic;
using System.Linq;
using Jalbeno.Core.Interfaces;
using Jalbeno.DataClasses.Global;

namespace Jalbeno.DataClasses
{
    /// <summary>
    /// Reading data classes through the caches: a collection class loads its rows when created.
    /// </summary>
    public static class ts_DataCacheExtensions
    {
        public static T GetDataNew<TC, T>(this IDataCache cache) where T : new()
        {
            return new T();
        }

        public static TC GetMasterDataList<TC, T>(this IDataCache cache) where TC : IList<T>, new()
        {
            return new TC();
        }

        public static T GetDataByPrimaryKey<TC, T>(this IDataCache cache, int id) where T : ts_DataObject, new()
        {
            return cache.GetDataByPK<TC, T>(id);
        }

        public static TC GetData_C<TC>(this IBasicCache cache) where TC : new()
        {
            // A collection class that loads from a connection is given the program's.
            return typeof(TC).GetConstructor(new[] { typeof(TsDBA) }) != null ? (TC)System.Activator.CreateInstance(typeof(TC), ts_evt.aktConnection) : new TC();
        }
    }
}
