using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Jalbeno.DataClasses.Global;

namespace Jalbeno.DataClasses
{
    /// <summary>
    /// Keeps one instance per row of the data classes read by key, so that the same row is the same object.
    /// A key not yet known reloads the table.
    /// </summary>
    public static class DataObjectCache
    {
        private static readonly Dictionary<Type, Dictionary<object, ts_DataObject>> s_items = new Dictionary<Type, Dictionary<object, ts_DataObject>>();

        public static T Get<T>(int id) where T : ts_DataObject, new()
        {
            lock (s_items)
            {
                var items = Items(typeof(T));
                if (!items.TryGetValue(id, out var item))
                {
                    All<T>();
                    items.TryGetValue(id, out item);
                }
                return (T)item;
            }
        }

        /// <summary>
        /// All rows of the table, read anew; rows already known keep their instance.
        /// </summary>
        public static IList<T> All<T>() where T : ts_DataObject, new()
        {
            lock (s_items)
            {
                return ts_DataObject.Load<T>(ts_evt.aktConnection).Select(Merge).ToList();
            }
        }

        public static bool Contains<T>(int id) where T : ts_DataObject
        {
            lock (s_items)
            {
                return Items(typeof(T)).ContainsKey(id);
            }
        }

        /// <summary>
        /// The known instance of the row, with the values just read; else the row itself, now known.
        /// </summary>
        public static T Merge<T>(T item) where T : ts_DataObject
        {
            lock (s_items)
            {
                var items = Items(typeof(T));
                var key = Key(item);
                if (items.TryGetValue(key, out var known))
                {
                    foreach (var p in typeof(T).GetProperties().Where(p => p.CanRead && p.CanWrite && p.GetIndexParameters().Length == 0))
                    {
                        p.SetValue(known, p.GetValue(item));
                    }
                    return (T)known;
                }
                items[key] = item;
                return item;
            }
        }

        public static void Clear()
        {
            lock (s_items)
            {
                s_items.Clear();
            }
        }

        private static Dictionary<object, ts_DataObject> Items(Type type)
        {
            if (!s_items.TryGetValue(type, out var items))
            {
                items = new Dictionary<object, ts_DataObject>();
                s_items.Add(type, items);
            }
            return items;
        }

        private static object Key(ts_DataObject item)
        {
            var table = item.GetType().GetCustomAttribute<TableAttribute>();
            var key = item.GetType().GetProperties().Single(p => p.Name.Equals(table.Key, StringComparison.OrdinalIgnoreCase));
            return key.GetValue(item);
        }
    }
}
