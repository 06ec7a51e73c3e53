/*
 * Application-scoped settings reached through a single synchronized instance; each property casts
 * its stored value and falls back to its attribute default, database lookup and quick connections
 * enabled, at most 10 quick connections, when configuration gives none.
 */
using System.Configuration;

namespace Jalbeno.Properties
{
    internal sealed class Settings : ApplicationSettingsBase
    {
        public static Settings Default { get; } = (Settings)Synchronized(new Settings());

        [ApplicationScopedSetting]
        [DefaultSettingValue("True")]
        public bool EnableDatabaseLookUp => (bool)this[nameof(EnableDatabaseLookUp)];

        [ApplicationScopedSetting]
        [DefaultSettingValue("True")]
        public bool EnableQuickConnections => (bool)this[nameof(EnableQuickConnections)];

        [ApplicationScopedSetting]
        [DefaultSettingValue("10")]
        public int MaxCountQuickConnections => (int)this[nameof(MaxCountQuickConnections)];
    }
}
