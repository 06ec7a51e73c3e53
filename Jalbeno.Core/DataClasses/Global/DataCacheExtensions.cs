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
    }
}
