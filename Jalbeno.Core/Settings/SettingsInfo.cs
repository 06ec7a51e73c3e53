namespace Jalbeno.Core.Settings
{
    /// <summary>
    /// Section and key of a setting; a context, if given, is part of the key.
    /// </summary>
    public class SettingsInfo
    {
        public SettingsInfo()
        {
        }

        public SettingsInfo(string section, string key, string context = null)
        {
            Section = section;
            Key = key;
            Context = context;
        }

        public string Section { get; set; }

        public string Key { get; set; }

        public string Context { get; set; }

        public string StorageKey => string.IsNullOrEmpty(Context) ? Key : Key + "(" + Context + ")";
    }
}
