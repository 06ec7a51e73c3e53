/*
 * Describes a container stored in ts_resourcecontainer. Role and Location are queried from their
 * ids on every read, and the production title follows Role to its production, giving null if any
 * step is missing.
 */
using System.Linq;

namespace Jalbeno.DataClasses.Dispo
{
    /// <summary>
    /// A box or shelf that holds scores of a work version, at a location.
    /// </summary>
    [Table("ts_resourcecontainer", "resourcecontainerid")]
    public class ts_DataResourceContainer : ts_DataClass
    {
        public int ResourceContainerId { get; set; }
        public int? WorkVersionId { get; set; }
        public string Code { get; set; }
        public bool IsLocked { get; set; }
        public int? LocationId { get; set; }
        public override string Name { get; set; }
        public int? RoleId { get; set; }

        public ts_DataRole Role => RoleId == null ? null : Load<ts_DataRole>(null, "roleid = @p0", RoleId).FirstOrDefault();

        public string ProductionTitle => Role?.Production?.Title;

        public ts_DataLocation Location => LocationId == null ? null : Load<ts_DataLocation>(null, "locationid = @p0", LocationId).FirstOrDefault();

        /// <summary>
        /// Falls back to Code only when Name is null; an empty Name is still returned.
        /// </summary>
        public override string ToString() => Name ?? Code;
    }
}
