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

        public string FullKey => string.IsNullOrEmpty(SubKey) ? Key : Key + "." + SubKey;

        public string Context { get; set; }

        public string StorageKey => string.IsNullOrEmpty(Context) ? Key : Key + "(" + Context + ")";
    }
}
