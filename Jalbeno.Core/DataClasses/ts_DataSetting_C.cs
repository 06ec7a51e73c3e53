/*
 * Reads and writes settings kept in the ts_setting table, one row per section, key and user name,
 * with global settings stored under the Global marker in place of a user name. The public methods
 * only choose that user name, from the current connection for user settings, and pass it to Get or
 * Set. Set turns a value into text and Get turns the text back, so both must choose the same form
 * for a type: raw text for strings, invariant converter text for value types that have a string
 * converter, and JSON for all other types.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using Jalbeno.DataClasses.Global;
using Newtonsoft.Json;

namespace Jalbeno.DataClasses
{
    /// <summary>
    /// Settings stored in the database, global (no user) or per user, by section and key.
    /// Simple values are stored as invariant text, others as JSON.
    /// </summary>
    public static class ts_DataSetting_C
    {
        /// <summary>
        /// Stored as the user name of every global setting, so global and user rows sit apart under
        /// the same section and key.
        /// </summary>
        private const string Global = "";

        public static T GetGlobalSetting<T>(string section, string key, T defaultValue = default(T))
        {
            return Get(section, key, Global, defaultValue);
        }

        public static void SetGlobalSetting<T>(string section, string key, T value)
        {
            Set(section, key, Global, value);
        }

        public static T GetUserSetting<T>(string section, string key, T defaultValue = default(T))
        {
            return Get(section, key, ts_evt.aktConnection.UserName, defaultValue);
        }

        public static void SetUserSetting<T>(string section, string key, T value)
        {
            Set(section, key, ts_evt.aktConnection.UserName, value);
        }

        private static T Get<T>(string section, string key, string user, T defaultValue)
        {
            // No row gives null, which returns the caller's default value.
            var text = (string)ts_evt.aktConnection.ExecuteScalar("select value from ts_setting where section = @p0 and key = @p1 and username = @p2", section, key, user);
            if (text == null)
            {
                return defaultValue;
            }
            var converter = TypeDescriptor.GetConverter(typeof(T));
            // This check must come before the converter test: string is a class and would
            // otherwise be read as JSON, which raw text is not.
            if (typeof(T) == typeof(string))
            {
                return (T)(object)text;
            }
            // Value types such as int, decimal, bool, DateTime, enums and their nullable forms are
            // read with the invariant culture, so "1.5" reads the same on any machine.
            if (converter.CanConvertFrom(typeof(string)) && !(typeof(T).IsClass))
            {
                return (T)converter.ConvertFromInvariantString(text);
            }
            return JsonConvert.DeserializeObject<T>(text);
        }

        private static void Set<T>(string section, string key, string user, T value)
        {
            // Storing null deletes the row, so the next Get returns the caller's default.
            if (value == null)
            {
                ts_evt.aktConnection.ExecuteNonQuery("delete from ts_setting where section = @p0 and key = @p1 and username = @p2", section, key, user);
                return;
            }
            string text;
            if (value is string s)
            {
                text = s;
            }
            else if (!typeof(T).IsClass && TypeDescriptor.GetConverter(typeof(T)).CanConvertFrom(typeof(string)))
            {
                text = TypeDescriptor.GetConverter(typeof(T)).ConvertToInvariantString(value);
            }
            else
            {
                text = JsonConvert.SerializeObject(value);
            }
            // An upsert on section, key and user name: an existing row has its value replaced,
            // never duplicated.
            ts_evt.aktConnection.ExecuteNonQuery("insert into ts_setting (section, key, username, value) values (@p0, @p1, @p2, @p3) " +
                                                 "on conflict (section, key, username) do update set value = excluded.value", section, key, user, text);
        }
    }
}
