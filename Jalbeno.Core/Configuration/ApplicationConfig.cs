/*
 * Holds the installation's settings as JSON: LoadFromFile reads a file into an ApplicationConfig
 * and SaveToFile writes one back indented, with Newtonsoft.Json mapping the ConnectionProfile and
 * UpdateConfig objects by property name.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;

namespace Jalbeno.Core.Configuration
{
    public class ConnectionProfile
    {
        public string Name { get; set; }
        public string DatabaseServer { get; set; }
        public string DatabaseName { get; set; }
        public bool UseIntegratedSecurity { get; set; }
    }

    public class UpdateConfig
    {
        public bool EnableAutoUpdate { get; set; }
        public string UpdateUrl { get; set; }
    }

    /// <summary>
    /// The configuration of the installation, kept beside the program: connection profiles and updates.
    /// </summary>
    public class ApplicationConfig
    {
        /// <summary>
        /// Built against the program's base directory, so the file sits beside the executable
        /// whatever the working directory is.
        /// </summary>
        public static string DefaultConfigFile { get; set; } = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "ApplicationConfig.json");

        public List<ConnectionProfile> ConnectionProfiles { get; set; } = new List<ConnectionProfile>();

        public UpdateConfig Update { get; set; } = new UpdateConfig();

        public static ApplicationConfig LoadFromFile(string file)
        {
            // A file holding only JSON null deserializes to null, so a new, empty config takes its
            // place; a missing file or malformed JSON throws instead.
            return JsonConvert.DeserializeObject<ApplicationConfig>(File.ReadAllText(file)) ?? new ApplicationConfig();
        }

        public void SaveToFile(string file)
        {
            File.WriteAllText(file, JsonConvert.SerializeObject(this, Formatting.Indented));
        }
    }
}
