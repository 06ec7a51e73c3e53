using System;

namespace Jalbeno.DataClasses
{
    /// <summary>
    /// The version row of the database and the check that this program fits it.
    /// </summary>
    [Table("ts_dataversion")]
    public class ts_DataVersion : ts_DataObject
    {
        /// <summary>
        /// The database version this program is built for.
        /// </summary>
        public const int RequiredVersion = 400;

        public int Id { get; set; }
        public int Version { get; set; }

        public static bool CheckCompatibleDatabaseVersion(out string message)
        {
            var rows = Load<ts_DataVersion>(null);
            if (rows.Count == 0)
            {
                message = "The database has no version.";
                return false;
            }
            var version = rows[rows.Count - 1].Version;
            if (version != RequiredVersion)
            {
                message = string.Format("The database version {0} does not match the version {1} this program needs.", version, RequiredVersion);
                return false;
            }
            message = null;
            return true;
        }
    }
}
