/*
 * Keeps data in concurrent dictionaries that load an entry on its first request and hold it until
 * Clear. BasicCache holds one list object per master data kind, keyed rows for two kinds, the
 * holidays by date, and the modules set by PreLoad. DataCache holds objects under string keys. Its
 * GetDataByPK looks in the cache first and otherwise reads the row by the table's key column.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Jalbeno.Core.Interfaces;

namespace Jalbeno.DataClasses.Global
{
    /// <summary>
    /// Master data read once per session: the modules assigned to the user.
    /// </summary>
    public partial class BasicCache : IBasicCache
    {
        /// <summary>
        /// Holds one object per master data kind, built by GetData_C. The key is the kind alone, so
        /// every call for a kind must ask for the same T.
        /// </summary>
        private readonly ConcurrentDictionary<ts_BasicData, object> m_lists = new ConcurrentDictionary<ts_BasicData, object>();

        public T GetData_C<T>(ts_BasicData data)
        {
            // A constructor taking a TsDBA gets the current connection; otherwise the
            // parameterless constructor is used. Under a race the factory may run twice, but only
            // one result is stored.
            return (T)m_lists.GetOrAdd(data, d => typeof(T).GetConstructor(new[] { typeof(TsDBA) }) != null
                ? Activator.CreateInstance(typeof(T), ts_evt.aktConnection)
                : Activator.CreateInstance(typeof(T)));
        }

        public void Remove(ts_BasicData data)
        {
            m_lists.TryRemove(data, out _);
        }

        /// <summary>
        /// Rows for each kind, used by GetDataByPK and filled by Load.
        /// </summary>
        private readonly ConcurrentDictionary<ts_BasicData, IList<ts_DataObject>> m_data = new ConcurrentDictionary<ts_BasicData, IList<ts_DataObject>>();

        public ts_Module AssignedModules { get; private set; }

        public void PreLoad(ts_Module assignedModules)
        {
            AssignedModules = assignedModules;
        }

        public T GetDataByPK<T>(ts_BasicData data, int pk) where T : ts_DataObject
        {
            // The first call for a kind loads all of its rows. Later calls search that list,
            // comparing each row's key to pk with object Equals. No match gives null.
            return m_data.GetOrAdd(data, Load).OfType<T>().FirstOrDefault(item => Equals(ts_DataIdentity.KeyOf(item), pk));
        }

        private static IList<ts_DataObject> Load(ts_BasicData data)
        {
            // Only two kinds can be loaded. Any other kind throws, and GetOrAdd then stores
            // nothing, so the next call tries again.
            switch (data)
            {
                case ts_BasicData.DailySchedule:
                    // Daily schedules are filtered by kind equal to the enum value, 1 for
                    // DailySchedule.
                    return ts_DataObject.Load<Plan.ts_DataDailySchedule>(ts_evt.aktConnection, "kind = @p0", (int)data).ToList<ts_DataObject>();
                case ts_BasicData.ResourceObjectCondition:
                    return ts_DataClass.LoadData<Dispo.ts_DataResourceObjectCondition>().ToList<ts_DataObject>();
                default:
                    throw new System.ArgumentOutOfRangeException(nameof(data));
            }
        }

        public void Clear()
        {
            AssignedModules = ts_Module.None;
            m_data.Clear();
            m_lists.Clear();
            // After Clear, the next use of each part reads from the database again.
            // AssignedModules stays None until PreLoad is called.
            m_holidays = null;
        }

        /// <summary>
        /// Filled on the first read of Holidays. Keys drop the time of day, and two holidays on the
        /// same date make ToDictionary throw.
        /// </summary>
        private System.Collections.Generic.IDictionary<System.DateTime, Dispo.ts_DataHoliday> m_holidays;

        /// <summary>
        /// The public holidays by date, read on first use.
        /// </summary>
        public System.Collections.Generic.IDictionary<System.DateTime, Dispo.ts_DataHoliday> Holidays =>
            m_holidays ?? (m_holidays = System.Linq.Enumerable.ToDictionary(ts_DataObject.Load<Dispo.ts_DataHoliday>(null), h => h.Date.Date));

        /// <summary>
        /// The calendar day of the date with its calendar row, if there is one.
        /// </summary>
        public Dispo.CalendarDay GetCalenderDay(System.DateTime date)
        {
            // Queries on every call without caching. With no calendar row for the date, the day
            // gets null.
            return new Dispo.CalendarDay(date.Date, System.Linq.Enumerable.FirstOrDefault(ts_DataObject.Load<Dispo.ts_DataCalendar>(null, "day = @p0", date.Date)));
        }
    }

    /// <summary>
    /// Data read on demand and kept until cleared.
    /// </summary>
    public class DataCache : IDataCache
    {
        private readonly ConcurrentDictionary<string, object> m_items = new ConcurrentDictionary<string, object>();

        public T Get<T>(string key, System.Func<T> load)
        {
            // load runs only when the key is missing, so every caller gets the value stored first.
            return (T)m_items.GetOrAdd(key, k => load());
        }

        /// <summary>
        /// A new, not yet saved item of the cached collection TC.
        /// </summary>
        public T GetDataNew<TC, T>() where T : new()
        {
            return new T();
        }

        public TItem GetDataByPK<TCollection, TItem>(int pk) where TItem : ts_DataObject, new()
        {
            var key = ts_DataIdentity.CacheKey(typeof(TItem), pk);
            if (m_items.TryGetValue(key, out var item))
            {
                // A cache hit returns without a query.
                return (TItem)item;
            }
            // TItem must carry a Table attribute, because its key column names the filter.
            var table = typeof(TItem).GetCustomAttribute<TableAttribute>();
            var loaded = ts_DataObject.Load<TItem>(ts_evt.aktConnection, table.Key + " = @p0", pk).FirstOrDefault();
            // A row that is not found is not cached and is queried again on the next call. If
            // another thread stored the object first, GetOrAdd returns that one.
            return loaded == null ? null : (TItem)m_items.GetOrAdd(key, loaded);
        }

        public void Clear()
        {
            m_items.Clear();
        }
    }
}
