using Jalbeno.DataClasses;

namespace Jalbeno.Core.Interfaces
{
    public interface IBasicCache
    {
        ts_Module AssignedModules { get; }

        /// <summary>
        /// The public holidays by date.
        /// </summary>
        System.Collections.Generic.IDictionary<System.DateTime, Jalbeno.DataClasses.Dispo.ts_DataHoliday> Holidays { get; }

        void PreLoad(ts_Module assignedModules);

        void Clear();
    }

    public interface IDataCache
    {
        T Get<T>(string key, System.Func<T> load);

        void Clear();
    }
}

namespace Jalbeno.DataClasses.Dispo
{
    /// <summary>
    /// Which departments take part in activities; read once and reset with the caches.
    /// </summary>
    public interface IActivityDepartmentInformationService
    {
        void ResetData();
    }
}
