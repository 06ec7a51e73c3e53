using Jalbeno.DataClasses;

namespace Jalbeno.Core.Interfaces
{
    public interface IBasicCache
    {
        ts_Module AssignedModules { get; }

        void PreLoad(ts_Module assignedModules);

        /// <summary>
        /// The row of that kind of master data with that key; null if there is none.
        /// </summary>
        T GetDataByPK<T>(Jalbeno.DataClasses.Global.ts_BasicData data, int pk) where T : ts_DataObject;

        /// <summary>
        /// The list of that kind of master data, read once by its collection class and kept until cleared or removed.
        /// </summary>
        T GetData_C<T>(Jalbeno.DataClasses.Global.ts_BasicData data);

        void Remove(Jalbeno.DataClasses.Global.ts_BasicData data);

        void Clear();

        System.Collections.Generic.IDictionary<System.DateTime, Jalbeno.DataClasses.Dispo.ts_DataHoliday> Holidays { get; }

        Jalbeno.DataClasses.Dispo.CalendarDay GetCalenderDay(System.DateTime date);

        /// <summary>
        /// The departments whose owner group the current user is a member of.
        /// </summary>
        System.Collections.Generic.IList<Jalbeno.DataClasses.Perso.ts_DataDepartment> DepartmentOfCurrentUser { get; }

        /// <summary>
        /// The seasons the current user works in.
        /// </summary>
        System.Collections.Generic.IList<Jalbeno.DataClasses.Dispo.ts_DataSeason> SeasonsOfCurrentUser { get; }
    }

    public interface IDataCache
    {
        T Get<T>(string key, System.Func<T> load);

        T GetDataNew<TC, T>() where T : new();

        /// <summary>
        /// The row with that key, read once; null if there is none.
        /// </summary>
        TItem GetDataByPK<TCollection, TItem>(int pk) where TItem : ts_DataObject, new();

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
