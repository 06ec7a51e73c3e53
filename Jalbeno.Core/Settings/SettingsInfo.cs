namespace Jalbeno.Core.Settings
{
    /// <summary>
    /// Names a setting by section and key; a sub key (e.g. a module) makes the key "Key.SubKey".
    /// </summary>
    public class SettingsInfo
    {
        public SettingsInfo()
        {
        }

        public SettingsInfo(string section, string key, string subKey = null)
        {
            Section = section;
            Key = key;
            SubKey = subKey;
        }

        public string Section { get; set; }

        public string Key { get; set; }

        public string SubKey { get; set; }

        /// <summary>
        /// What the setting is kept for (e.g. a plan's name); it ends the key.
        /// </summary>
        public string Context { get; set; }

        public string FullKey => (string.IsNullOrEmpty(SubKey) ? Key : Key + "." + SubKey) + (string.IsNullOrEmpty(Context) ? "" : "." + Context);

        public string StorageKey => string.IsNullOrEmpty(Context) ? Key : Key + "(" + Context + ")";
    }
}
