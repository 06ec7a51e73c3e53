using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Jalbeno.DataClasses.Global;

namespace Jalbeno.DataClasses
{
    /// <summary>
    /// Builds the where clause of a filtered load, its values as parameters @p0, @p1, ...
    /// </summary>
    public class ts_DataQuery
    {
        private readonly List<string> m_conditions = new List<string>();
        private readonly List<object> m_parameters = new List<object>();

        /// <summary>
        /// Adds a condition whose {0}, {1}, ... stand for the values.
        /// </summary>
        public ts_DataQuery Add(string condition, params object[] values)
        {
            m_conditions.Add(string.Format(condition, values.Select((v, i) => (object)("@p" + (m_parameters.Count + i))).ToArray()));
            m_parameters.AddRange(values);
            return this;
        }

        /// <summary>
        /// Loads the matching rows, each row as the one instance the data cache holds for its key.
        /// </summary>
        public List<T> Load<T>(TsDBA db) where T : ts_DataObject, new()
        {
            return ts_DataIdentity.Intern(ts_DataObject.Load<T>(db, string.Join(" and ", m_conditions), m_parameters.ToArray())).ToList();
        }

        public static int[] Ids<T>(IEnumerable<T> items, Func<T, int> id)
        {
            return items.Where(i => i != null).Select(id).ToArray();
        }
    }

    /// <summary>
    /// Keeps one instance per row, so rows loaded in different ways compare equal.
    /// </summary>
    public static class ts_DataIdentity
    {
        public static object KeyOf(ts_DataObject item)
        {
            var table = item.GetType().GetCustomAttribute<TableAttribute>();
            return item.GetType().GetProperties().Single(p => p.Name.Equals(table.Key, StringComparison.OrdinalIgnoreCase)).GetValue(item);
        }

        public static string CacheKey(Type type, object key)
        {
            return type.FullName + ":" + key;
        }

        public static IEnumerable<T> Intern<T>(IEnumerable<T> items) where T : ts_DataObject
        {
            return items.Select(item => ts_evt.DataCache.Get(CacheKey(typeof(T), KeyOf(item)), () => item));
        }
    }

    /// <summary>
    /// A problem found while checking or changing data.
    /// </summary>
    public interface ICheckObjects
    {
        string Message { get; }

        /// <summary>
        /// Data held back with warnings, for the user to apply or reject.
        /// </summary>
        string Text { get; }

        IList<string> Warnings { get; }

        bool Apply();

        bool Reject();
    }

    public class CheckObject : ICheckObjects
    {
        public CheckObject(string message)
        {
            Message = message;
        }

        public string Message { get; }

        public string Text => Message;

        public IList<string> Warnings { get; } = new List<string>();

        public bool Apply() => false;

        public bool Reject() => false;
    }

    public enum QueryStringComparer
    {
        Equals,
        StartsWith,
        Contains
    }

    /// <summary>
    /// Finds master data by the names shown in tree views and settings.
    /// </summary>
    public static class TreeViewHelper
    {
        public static IList<Security.ts_DataOwnerGroup> GetGroupsByNames(IEnumerable<string> names)
        {
            return ByNames<Security.ts_DataOwnerGroup>(names);
        }

        public static IEnumerable<Perso.ts_DataDepartment> GetDepartmentsByNames(IEnumerable<string> names)
        {
            return ByNames<Perso.ts_DataDepartment>(names);
        }

        public static IEnumerable<Personal.ts_DataContractType> GetContractTypesByNames(IEnumerable<string> names)
        {
            return ByNames<Personal.ts_DataContractType>(names);
        }

        /// <summary>
        /// The activity types of those names; null names give null (no restriction). The flags keep only public types or
        /// only performances.
        /// </summary>
        public static IList<Dispo.ts_DataActivityType> GetAuffTypesByNames(IEnumerable<string> names, bool onlyPublic, bool onlyPerformances)
        {
            return ByNames<Dispo.ts_DataActivityType>(names)?.Where(t => (!onlyPublic || t.IsPublic) && (!onlyPerformances || t.IsPerformance)).ToList();
        }

        /// <summary>
        /// The names of the activity types of those names, in order, joined by commas.
        /// </summary>
        public static string GetActivityTypesCaptions(IEnumerable<string> names)
        {
            return string.Join(", ", (GetAuffTypesByNames(names, false, false) ?? new List<Dispo.ts_DataActivityType>()).Select(t => t.Name).OrderBy(n => n));
        }

        /// <summary>
        /// Null names give null (no restriction); otherwise the rows of those names.
        /// </summary>
        private static IList<T> ByNames<T>(IEnumerable<string> names) where T : ts_DataObject, new()
        {
            return names == null ? null : new ts_DataQuery().Add("name = ANY({0})", (object)names.ToArray()).Load<T>(ts_evt.aktConnection);
        }
    }
}
