using Jalbeno.Core.Interfaces;

namespace Jalbeno.DataClasses.Global
{
    public static class BasicCacheExtensions
    {
        /// <summary>
        /// The collection of the master data, read once (its parameterless constructor loads it) and kept until the
        /// data cache is cleared.
        /// </summary>
        public static TCollection GetData_C<TCollection>(this IBasicCache cache, ts_BasicData data) where TCollection : new()
        {
            return ts_evt.DataCache.Get("BasicData." + (int)data + "." + typeof(TCollection).FullName, () => new TCollection());
        }
    }
}
