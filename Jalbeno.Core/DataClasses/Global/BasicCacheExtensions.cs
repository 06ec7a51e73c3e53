using System;
using System.Linq;
using Jalbeno.Core.Interfaces;
using Jalbeno.DataClasses.Perso;

namespace Jalbeno.DataClasses.Global
{
    /// <summary>
    /// Reads the basic data (work areas, shift types, roster types, time accounts) by key.
    /// </summary>
    public static class BasicCacheExtensions
    {
        public static T GetDataByPK<T>(this IBasicCache cache, ts_BasicData data, int id) where T : ts_DataObject, new()
        {
            return DataObjectCache.Get<T>(id);
        }

        public static T GetDataByPrimaryKeyOrDefault<T>(this IBasicCache cache, ts_BasicData data, int id) where T : ts_DataObject, new()
        {
            return DataObjectCache.Get<T>(id);
        }

        /// <summary>
        /// The collection of all rows; its type reads them when it is made.
        /// </summary>
        public static TC GetData_C<TC>(this IBasicCache cache, ts_BasicData data) where TC : new()
        {
            return new TC();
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
