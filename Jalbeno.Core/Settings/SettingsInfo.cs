namespace Jalbeno.Core.Settings
{
    /// <summary>
    /// Where a setting is stored: its section and key.
    /// </summary>
    public class SettingsInfo
    {
        public string Section { get; set; }

        public string Key { get; set; }
    }
}
