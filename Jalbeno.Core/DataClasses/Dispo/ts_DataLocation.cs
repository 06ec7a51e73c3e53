/*
 * Describes a stage or room stored in ts_location, keyed by locationid; equality and hashing go by
 * LocationId alone, and the group and color are derived from the stored id and ARGB value on each
 * access.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using Jalbeno.DataClasses.Global;
using Jalbeno.DataClasses.Personal;
using Jalbeno.DataClasses.Security;
using Jalbeno.Framework.Tools;

namespace Jalbeno.DataClasses.Dispo
{
    /// <summary>
    /// A place: a stage or room.
    /// </summary>
    [Table("ts_location", "locationid")]
    public class ts_DataLocation : ts_DataObject
    {
        /// <summary>
        /// Bit flags: Stage (1) and Accommodation (2) can be combined, so a value of 3 means both.
        /// </summary>
        [Flags]
        public enum LocationType
        {
            Stage = 1,
            Accommodation = 2
        }

        public static class PropertyNames
        {
            public const string ShortName = "ShortName";
            public const string Name = "Name";
        }

        public int LocationId { get; set; }
        public string Name { get; set; }
        public string ShortName { get; set; }
        public bool IsEmptyStage { get; set; }
        public int Sort { get; set; }
        public bool IsAccommodation { get; set; }
        public bool IsInactive { get; set; }
        public int? LocationGroupId { get; set; }
        public int BackColorArgb { get; set; }

        public Color BackColor => Color.FromArgb(BackColorArgb);

        /// <summary>
        /// Queries the group again on every read, without caching; null when no group id is set or
        /// no row matches.
        /// </summary>
        public ts_DataLocationGroup LocationGroup => LocationGroupId.HasValue ? Load<ts_DataLocationGroup>(null, "locationgroupid = @p0", LocationGroupId.Value).FirstOrDefault() : null;

        public override bool Equals(object obj) => obj is ts_DataLocation other && other.LocationId == LocationId;

        public override int GetHashCode() => LocationId;

        public override string ToString() => Name;
    }
}
