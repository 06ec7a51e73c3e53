/*
 * Lists data objects and indexes them by their table key, given when the list is created.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace Jalbeno.DataClasses
{
    /// <summary>
    /// A list of data objects that finds an object by its key.
    /// </summary>
    public class IndexedDataClassList<T> : List<T> where T : ts_DataObject
    {
        private readonly Dictionary<object, T> m_index;

        public IndexedDataClassList(T[] items)
            : base(items)
        {
            var table = typeof(T).GetCustomAttribute<TableAttribute>();
            // Finds the property named like the Table attribute's key, ignoring case. Single
            // throws if there is no such property or more than one.
            var key = typeof(T).GetProperties().Single(p => p.Name.Equals(table.Key, StringComparison.OrdinalIgnoreCase));
            // ToDictionary throws on duplicate keys. The index holds only the constructor's items.
            m_index = items.ToDictionary(i => key.GetValue(i), i => i);
        }

        public T GetValueByKey(int key)
        {
            // Gives null for a key that is not in the index.
            return m_index.TryGetValue(key, out var item) ? item : null;
        }
    }
}
