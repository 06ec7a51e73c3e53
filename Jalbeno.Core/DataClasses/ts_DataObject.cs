/*
 * Maps data classes to database tables through reflection. A class's TableAttribute names its
 * table and key column, and Columns picks the properties that stand for columns. Load turns each
 * result row into a new instance, Save inserts or updates one object, and Delete removes its row
 * by key. Each of the three uses the program's connection, ts_evt.aktConnection, when no db is
 * passed.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Reflection;
using System.Text;
using Jalbeno.DataClasses.Global;

namespace Jalbeno.DataClasses
{
    /// <summary>
    /// Names the table a data class is stored in and its key column.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class TableAttribute : Attribute
    {
        /// <summary>
        /// Without a key name the key column is "id", as ts_DataVersion relies on.
        /// </summary>
        public TableAttribute(string name, string key = "id")
        {
            Name = name;
            Key = key;
        }

        public string Name { get; }
        public string Key { get; }
    }

    /// <summary>
    /// Leaves a property out of loading and saving.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property, Inherited = false)]
    public sealed class NotStoredAttribute : Attribute
    {
    }

    /// <summary>
    /// Base of the data classes: each public read-write property of a simple type (or bytes) is the column of the same
    /// name (lower case) in the class's table.
    /// </summary>
    public abstract class ts_DataObject
    {
        private static TableAttribute Table(Type type)
        {
            // Load, Save and Delete all call this first, so a class without the attribute fails
            // before any SQL is built.
            return type.GetCustomAttribute<TableAttribute>() ?? throw new InvalidOperationException(type.Name + " has no table.");
        }

        protected static IEnumerable<PropertyInfo> Columns(Type type)
        {
            // ts_DataClass uses this same list for change tracking, so marking a property
            // NotStored removes it from loading, saving and IsDirty alike.
            return type.GetProperties(BindingFlags.Public | BindingFlags.Instance)
                       .Where(p => p.CanRead && p.CanWrite && p.GetIndexParameters().Length == 0 && p.GetCustomAttribute<NotStoredAttribute>() == null)
                       .Where(p => IsSimple(Nullable.GetUnderlyingType(p.PropertyType) ?? p.PropertyType));
        }

        private static bool IsSimple(Type type)
        {
            // Nullable types are unwrapped before this check, so int? counts as simple; byte[] is
            // the only array type accepted.
            return type.IsPrimitive || type.IsEnum || type == typeof(string) || type == typeof(decimal) || type == typeof(DateTime) || type == typeof(Guid) || type == typeof(TimeSpan) || type == typeof(byte[]);
        }

        /// <summary>
        /// Loads the rows of T's table that match the condition; its values are named @p0, @p1, ...
        /// </summary>
        public static List<T> Load<T>(TsDBA db, string where = null, params object[] parameters) where T : ts_DataObject, new()
        {
            var table = Table(typeof(T));
            // The where text is inserted as given, so values must go in as @p parameters; rows
            // come back ordered by key.
            var sql = "select * from " + table.Name + (string.IsNullOrEmpty(where) ? string.Empty : " where " + where) + " order by " + table.Key;
            var data = (db ?? ts_evt.aktConnection).ExecuteQuery(sql, parameters);
            var columns = Columns(typeof(T)).ToList();
            var result = new List<T>(data.Rows.Count);
            foreach (DataRow row in data.Rows)
            {
                var item = new T();
                foreach (var column in columns)
                {
                    var name = column.Name.ToLowerInvariant();
                    // A property whose column is missing from the result or is NULL keeps the
                    // value new T() gave it.
                    if (!data.Columns.Contains(name) || row[name] == DBNull.Value)
                    {
                        continue;
                    }
                    var type = Nullable.GetUnderlyingType(column.PropertyType) ?? column.PropertyType;
                    var value = row[name];
                    // ChangeType converts the database value to the property type, for example a
                    // long into an int property; enums are stored as numbers and rebuilt with
                    // Enum.ToObject.
                    column.SetValue(item, type.IsEnum ? Enum.ToObject(type, value) : Convert.ChangeType(value, type));
                }
                result.Add(item);
            }
            return result;
        }

        /// <summary>
        /// Inserts the row when its key is not set (0 or null), else updates it; an inserted row gets its new key.
        /// </summary>
        public void Save(TsDBA db = null)
        {
            db = db ?? ts_evt.aktConnection;
            var type = GetType();
            var table = Table(type);
            var columns = Columns(type).ToList();
            // Throws when the key property is not among Columns, for example when it is marked
            // NotStored.
            var key = columns.Single(c => c.Name.Equals(table.Key, StringComparison.OrdinalIgnoreCase));
            var keyValue = key.GetValue(this);
            var others = columns.Where(c => c != key).ToList();
            var values = others.Select(c => ToDb(c.GetValue(this))).ToList();
            var sql = new StringBuilder();
            if (keyValue == null || Equals(keyValue, 0))
            {
                // Column names and placeholders come from the same list, so @pN matches values[N].
                // For ts_DataTravelStepType this gives insert into ts_travelsteptype (name,
                // isovernightstay, isjourney) values (@p0, @p1, @p2) returning steptypeid,
                // assuming GetProperties returns them in that order.
                sql.Append("insert into ").Append(table.Name).Append(" (")
                   .Append(string.Join(", ", others.Select(c => c.Name.ToLowerInvariant()))).Append(") values (")
                   .Append(string.Join(", ", others.Select((c, i) => "@p" + i))).Append(") returning ").Append(table.Key);
                var newKey = db.ExecuteScalar(sql.ToString(), values.ToArray());
                // Writing the new key back means a later Save on the same object updates rather
                // than inserts.
                key.SetValue(this, Convert.ChangeType(newKey, Nullable.GetUnderlyingType(key.PropertyType) ?? key.PropertyType));
            }
            else
            {
                // With three other columns the set uses @p0 to @p2 and the key becomes @p3, which
                // is why it is appended last on the next line.
                sql.Append("update ").Append(table.Name).Append(" set ")
                   .Append(string.Join(", ", others.Select((c, i) => c.Name.ToLowerInvariant() + " = @p" + i)))
                   .Append(" where ").Append(table.Key).Append(" = @p").Append(others.Count);
                values.Add(keyValue);
                db.ExecuteNonQuery(sql.ToString(), values.ToArray());
            }
        }

        /// <summary>
        /// Deletes the row by its key.
        /// </summary>
        public bool Delete(TsDBA db = null)
        {
            var table = Table(GetType());
            // Unlike Save, this looks for the key among all public properties, not only Columns.
            var key = GetType().GetProperties().Single(p => p.Name.Equals(table.Key, StringComparison.OrdinalIgnoreCase));
            (db ?? ts_evt.aktConnection).ExecuteNonQuery("delete from " + table.Name + " where " + table.Key + " = @p0", key.GetValue(this));
            return true;
        }

        private static object ToDb(object value)
        {
            // Enums are saved as int, matching the Enum.ToObject conversion in Load.
            return value is Enum ? Convert.ToInt32(value) : value;
        }
    }
}
