using System;
using System.Reflection;
using Jalbeno.DataClasses;
using Jalbeno.DataClasses.AttributeClasses;

namespace Jalbeno.Core.Settings
{
    public static class SettingsServiceExtensions
    {
        public static T GetGlobalSetting<T>(this ISettingsService service, SettingsInfo info, T defaultValue = default(T))
        {
            return ts_DataSetting_C.GetGlobalSetting(info.Section, info.StorageKey, defaultValue);
        }

        public static void SetGlobalSetting<T>(this ISettingsService service, SettingsInfo info, T value)
        {
            ts_DataSetting_C.SetGlobalSetting(info.Section, info.StorageKey, value);
        }

        /// <summary>
        /// The global setting stored under the class's <see cref="SettingsInfoAttribute"/>, or a new one.
        /// </summary>
        public static T GetGlobalSettingOrNew<T>(this ISettingsService service) where T : class, new()
        {
            var info = GetInfo(typeof(T));
            return ts_DataSetting_C.GetGlobalSetting<T>(info.Section, info.Key) ?? new T();
        }

        public static void SetGlobalSetting<T>(this ISettingsService service, T value) where T : class
        {
            var info = GetInfo(typeof(T));
            ts_DataSetting_C.SetGlobalSetting(info.Section, info.Key, value);
        }

        private static SettingsInfoAttribute GetInfo(Type type)
        {
            return type.GetCustomAttribute<SettingsInfoAttribute>() ?? throw new InvalidOperationException(type.Name + " has no settings info.");
        }
    }
}
