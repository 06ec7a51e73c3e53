using Jalbeno.DataClasses;

namespace Jalbeno.Core.Interfaces
{
    public interface IBasicCache
    {
        ts_Module AssignedModules { get; }

        void PreLoad(ts_Module assignedModules);

        void Clear();

        System.Collections.Generic.IDictionary<System.DateTime, Jalbeno.DataClasses.Plan.ts_DataHoliday> Holidays { get; }

        Jalbeno.DataClasses.Dispo.CalendarDay GetCalenderDay(System.DateTime date);
    }

    public interface IDataCache
    {
        T Get<T>(string key, System.Func<T> load);

        T GetDataNew<TC, T>() where T : new();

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
