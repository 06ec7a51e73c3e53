using System;

namespace Jalbeno.DataClasses.AttributeClasses
{
    /// <summary>
    /// Names the section and key a settings class is stored under.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public class SettingsInfoAttribute : Attribute
    {
        public SettingsInfoAttribute(string section, string key)
        {
            Section = section;
            Key = key;
        }

        public string Section { get; }

        public string Key { get; }
    }
}
