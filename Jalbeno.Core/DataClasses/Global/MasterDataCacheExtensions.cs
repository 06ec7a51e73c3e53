using System.Collections.Generic;
using Jalbeno.Core.Interfaces;

namespace Jalbeno.DataClasses.Global
{
    public static class MasterDataCacheExtensions
    {
        /// <summary>
        /// The master data list TList (which loads itself), loaded once and kept in the cache.
        /// </summary>
        public static IList<T> GetMasterDataList<TList, T>(this IDataCache cache) where TList : List<T>, new()
        {
            return cache.Get(typeof(TList).FullName, () => new TList());
        }
    }
}
