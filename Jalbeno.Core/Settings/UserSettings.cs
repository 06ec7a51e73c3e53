/*
 * Keeps the user's local settings as indented JSON in a folder under the roaming application data,
 * and passes database settings by key to ts_DataSetting_C under the single section "Settings". The
 * file paths are computed at each read from SettingsFolder, so changing the folder moves all of
 * them. LoadFromFile and SaveToFile work on any path given; the default file names are only
 * offered.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;

namespace Jalbeno.Core.Settings
{
    /// <summary>
    /// A connection's login: Windows login, or the SQL user name to use.
    /// </summary>
    public class ConnectionSetting
    {
        public bool UseIntegratedSecurity { get; set; }
        public string SqlUsername { get; set; }
    }

    public class QuickConnectionProfile
    {
        public string Name { get; set; }
        public string DatabaseServer { get; set; }
        public string DatabaseName { get; set; }

        /// <summary>
        /// Lets a list or combo box show the profile by its name.
        /// </summary>
        public override string ToString() => Name;
    }

    /// <summary>
    /// The local settings of the user: culture, the selected connection and the login per connection.
    /// </summary>
    public class UserSettings
    {
        public static string SettingsFolder { get; set; } = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "Jalbeno");

        public static string DefaultSettingsFile => Path.Combine(SettingsFolder, "UserSettings.json");

        public static string DefaultOldSettingsFile => Path.Combine(SettingsFolder, "Settings.json");

        /// <summary>
        /// The settings folder is made on first use, as the quick connections are written before the user settings.
        /// </summary>
        public static string QuickConnectionsSettingsFile => Path.Combine(Directory.CreateDirectory(SettingsFolder).FullName, "QuickConnections.json");

        public string UICulture { get; set; }

        public string SelectedSetting { get; set; }

        /// <summary>
        /// Keys are matched ignoring case, so "Main" and "main" name the same connection.
        /// </summary>
        public Dictionary<string, ConnectionSetting> ConnectionSettings { get; set; } = new Dictionary<string, ConnectionSetting>(StringComparer.OrdinalIgnoreCase);

        public static UserSettings LoadFromFile(string file)
        {
            // A missing file throws; a file holding only null deserializes to null and yields
            // default settings.
            return JsonConvert.DeserializeObject<UserSettings>(File.ReadAllText(file)) ?? new UserSettings();
        }

        public void SaveToFile(string file)
        {
            // Makes the folder first so a first save into a new folder succeeds.
            Directory.CreateDirectory(Path.GetDirectoryName(file));
            File.WriteAllText(file, JsonConvert.SerializeObject(this, Formatting.Indented));
        }
    }

    /// <summary>
    /// Settings stored in the database.
    /// </summary>
    public interface ISettingsService
    {
        T GetGlobalSettings<T>(string key, T defaultValue = default(T));

        void SetGlobalSettings<T>(string key, T value);

        T GetUserSettings<T>(string key, T defaultValue = default(T));

        void SetUserSettings<T>(string key, T value);
    }

    public class SettingsService : ISettingsService
    {
        /// <summary>
        /// Every key of this service lies in this section.
        /// </summary>
        private const string Section = "Settings";

        public T GetGlobalSettings<T>(string key, T defaultValue = default(T)) => DataClasses.ts_DataSetting_C.GetGlobalSetting(Section, key, defaultValue);

        public void SetGlobalSettings<T>(string key, T value) => DataClasses.ts_DataSetting_C.SetGlobalSetting(Section, key, value);

        public T GetUserSettings<T>(string key, T defaultValue = default(T)) => DataClasses.ts_DataSetting_C.GetUserSetting(Section, key, defaultValue);

        public void SetUserSettings<T>(string key, T value) => DataClasses.ts_DataSetting_C.SetUserSetting(Section, key, value);
    }
}
