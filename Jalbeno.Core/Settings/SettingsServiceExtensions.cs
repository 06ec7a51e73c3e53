using Jalbeno.DataClasses;

namespace Jalbeno.Core.Settings
{
    /// <summary>
    /// The user's settings by section and key, or by their type.
    /// </summary>
    public static class SettingsServiceExtensions
    {
        /// <summary>
        /// The stored value, else the default; the flag asks for a copy kept per machine, which these settings are not.
        /// </summary>
        public static T GetUserSetting<T>(this ISettingsService service, SettingsInfo info, T defaultValue, bool perMachine)
        {
            return ts_DataSetting_C.GetUserSetting(info.Section, info.Key, defaultValue);
        }

        public static T GetUserSetting<T>(this ISettingsService service, SettingsInfo info, T defaultValue)
        {
            return ts_DataSetting_C.GetUserSetting(info.Section, info.Key, defaultValue);
        }

        public static T GetUserSetting<T>(this ISettingsService service, SettingsInfo info, bool perMachine)
        {
            return ts_DataSetting_C.GetUserSetting(info.Section, info.Key, default(T));
        }

        public static void SetUserSetting<T>(this ISettingsService service, SettingsInfo info, T value)
        {
            ts_DataSetting_C.SetUserSetting(info.Section, info.Key, value);
        }

        /// <summary>
        /// The setting stored under the name of its type.
        /// </summary>
        public static T GetUserSetting<T>(this ISettingsService service)
        {
            return ts_DataSetting_C.GetUserSetting(typeof(T).Name, typeof(T).FullName, default(T));
        }

        public static void SetUserSetting<T>(this ISettingsService service, T value)
        {
            ts_DataSetting_C.SetUserSetting(typeof(T).Name, typeof(T).FullName, value);
        }
    }
}
