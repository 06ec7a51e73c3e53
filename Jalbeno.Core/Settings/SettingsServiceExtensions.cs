/*
 * Reads and writes settings named by a SettingsInfo straight through ts_DataSetting_C, or whole
 * settings objects through the given ISettingsService, keyed by the type's full name.
 */
using Jalbeno.DataClasses;

namespace Jalbeno.Core.Settings
{
    /// <summary>
    /// Settings named by a SettingsInfo, global or for the logged-in user; settings objects stored under their type's
    /// full name.
    /// </summary>
    public static class SettingsServiceExtensions
    {
        public static T GetGlobalSetting<T>(this ISettingsService service, SettingsInfo info, T defaultValue = default(T))
        {
            // The service argument is not used here; the key is info.FullKey, e.g. Key "Layout"
            // with SubKey "Plan" and no Context gives "Layout.Plan".
            return ts_DataSetting_C.GetGlobalSetting(info.Section, info.FullKey, defaultValue);
        }

        public static void SetGlobalSetting<T>(this ISettingsService service, SettingsInfo info, T value)
        {
            // Writes under the same section and FullKey the getter reads, so a Context set on only
            // one side misses the stored value.
            ts_DataSetting_C.SetGlobalSetting(info.Section, info.FullKey, value);
        }

        public static T GetUserSetting<T>(this ISettingsService service, SettingsInfo info, T defaultValue = default(T))
        {
            return ts_DataSetting_C.GetUserSetting(info.Section, info.FullKey, defaultValue);
        }

        public static void SetUserSetting<T>(this ISettingsService service, SettingsInfo info, T value)
        {
            ts_DataSetting_C.SetUserSetting(info.Section, info.FullKey, value);
        }

        public static T GetGlobalSettingOrNew<T>(this ISettingsService settingsService) where T : class, new()
        {
            // A stored null yields a new T, which is not saved until SetGlobalSetting is called
            // with it.
            return settingsService.GetGlobalSettings<T>(typeof(T).FullName) ?? new T();
        }

        public static void SetGlobalSetting<T>(this ISettingsService settingsService, T value)
        {
            // The key comes from the declared T, e.g. "Jalbeno.Core.Settings.UserSettings" for
            // UserSettings, so a value passed as a base type is stored under the base type's name.
            settingsService.SetGlobalSettings(typeof(T).FullName, value);
        }

        public static T GetUserSetting<T>(this ISettingsService settingsService) where T : class
        {
            // No default is passed, so the interface's default for a class, null, applies.
            return settingsService.GetUserSettings<T>(typeof(T).FullName);
        }

        public static void SetUserSetting<T>(this ISettingsService settingsService, T value)
        {
            settingsService.SetUserSettings(typeof(T).FullName, value);
        }

        /// <summary>
        /// The stored value, else the default; the flag asks for a copy kept per machine, which these settings are not.
        /// </summary>
        public static T GetUserSetting<T>(this ISettingsService service, SettingsInfo info, T defaultValue, bool perMachine)
        {
            return ts_DataSetting_C.GetUserSetting(info.Section, info.FullKey, defaultValue);
        }

        public static T GetUserSetting<T>(this ISettingsService service, SettingsInfo info, bool perMachine)
        {
            return ts_DataSetting_C.GetUserSetting(info.Section, info.FullKey, default(T));
        }

    }
}
