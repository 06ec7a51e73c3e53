namespace Jalbeno.Core.Settings
{
    /// <summary>
    /// Settings objects stored under their type's full name.
    /// </summary>
    public static class SettingsServiceExtensions
    {
        public static T GetGlobalSettingOrNew<T>(this ISettingsService settingsService) where T : class, new()
        {
            return settingsService.GetGlobalSettings<T>(typeof(T).FullName) ?? new T();
        }

        public static void SetGlobalSetting<T>(this ISettingsService settingsService, T value)
        {
            settingsService.SetGlobalSettings(typeof(T).FullName, value);
        }

        public static T GetUserSetting<T>(this ISettingsService settingsService) where T : class
        {
            return settingsService.GetUserSettings<T>(typeof(T).FullName);
        }
    }
}
