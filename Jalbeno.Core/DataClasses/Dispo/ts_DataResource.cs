using System.Linq;
using Jalbeno.DataClasses.Security;

namespace Jalbeno.DataClasses.Dispo
{
    /// <summary>
    /// A resource of the stores (a score, a costume part ...), of which Count copies are planned.
    /// </summary>
    [Table("ts_resource", "resourceid")]
    public class ts_DataResource : ts_DataClass
    {
        public int ResourceId { get; set; }
        public string Name { get; set; }
        public int Count { get; set; }
        public string Code { get; set; }
        public string Note { get; set; }
        public bool IsLocked { get; set; }
        public int? OwnerId { get; set; }
        public int? LocationId { get; set; }

        /// <summary>
        /// Count as it was loaded or last saved; null for a new resource.
        /// </summary>
        [NotStored]
        public int? OriginalCount { get; private set; }

        public override void AcceptChanges()
        {
            base.AcceptChanges();
            OriginalCount = IsNew ? (int?)null : Count;
        }

        public ts_DataOwnerGroup Owner
        {
            get => OwnerId == null ? null : Load<ts_DataOwnerGroup>(null, "ownergroupid = @p0", OwnerId).FirstOrDefault();
            set => OwnerId = value?.OwnerGroupId;
        }

        public ts_DataLocation Location
        {
            get => LocationId == null ? null : Load<ts_DataLocation>(null, "locationid = @p0", LocationId).FirstOrDefault();
            set => LocationId = value?.LocationId;
        }

        public override string ToString() => Name;
    }
}
