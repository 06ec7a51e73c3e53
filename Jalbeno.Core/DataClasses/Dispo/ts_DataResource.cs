/*
 * Models a stored resource in ts_resource. Its type, the costumes it is used in, its field values
 * and its copies are each read on first access and then kept, while owner and location are queried
 * on every read. For a resource not yet saved, the field values and copies start empty without a
 * query. OriginalCount keeps Count as of the last AcceptChanges for comparison.
 */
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
        public override string Name { get; set; }
        public int Count { get; set; }
        public string Code { get; set; }
        public string Note { get; set; }
        public bool IsLocked { get; set; }
        public int? OwnerId { get; set; }
        public int? LocationId { get; set; }
        public int? ResourceTypeId { get; set; }
        public decimal? RentalFee { get; set; }

        /// <summary>
        /// Each of these caches stays null until its property is first read.
        /// </summary>
        private ts_DataResourceContainerPart_C m_partFromCostumes;
        private System.Collections.Generic.Dictionary<int, ts_DataResourceFieldData> m_fieldData;
        private System.Collections.Generic.List<ts_DataResourceObject> m_resourceObjects;

        private ts_DataResourceType m_resourceType;

        public ts_DataResourceType ResourceType
        {
            get => m_resourceType ?? (ResourceTypeId == null ? null : m_resourceType = LoadData<ts_DataResourceType>("resourcetypeid = @p0", ResourceTypeId).FirstOrDefault());
            // Setting the cache and the id together keeps the returned type in step with
            // ResourceTypeId.
            set
            {
                m_resourceType = value;
                ResourceTypeId = value?.ResourceTypeId;
            }
        }

        /// <summary>
        /// The costumes this part is used in.
        /// </summary>
        public ts_DataResourceContainerPart_C PartFromCostumes => m_partFromCostumes ?? (m_partFromCostumes = new ts_DataResourceContainerPart_C(this));

        /// <summary>
        /// The field values by field type id.
        /// </summary>
        public System.Collections.Generic.Dictionary<int, ts_DataResourceFieldData> FieldData =>
            m_fieldData ?? (m_fieldData = IsNew ? new System.Collections.Generic.Dictionary<int, ts_DataResourceFieldData>() : LoadData<ts_DataResourceFieldData>("resourceid = @p0", ResourceId).ToDictionary(f => f.ResourceFieldTypeId));

        /// <summary>
        /// Read once and kept; a new resource gets an empty list without a query.
        /// </summary>
        public System.Collections.Generic.List<ts_DataResourceObject> ResourceObjects =>
            m_resourceObjects ?? (m_resourceObjects = IsNew ? new System.Collections.Generic.List<ts_DataResourceObject>() : LoadData<ts_DataResourceObject>("resourceid = @p0", ResourceId));

        /// <summary>
        /// Count as it was loaded or last saved; null for a new resource.
        /// </summary>
        [NotStored]
        public int? OriginalCount { get; private set; }

        /// <summary>
        /// Runs the base step first, then records Count as the baseline. For example, a resource
        /// loaded with Count 5 gets OriginalCount 5, and calling this again after Count becomes 7
        /// moves it to 7. IsNew is read after the base call, so the state that call leaves decides
        /// between Count and null.
        /// </summary>
        public override void AcceptChanges()
        {
            base.AcceptChanges();
            OriginalCount = IsNew ? (int?)null : Count;
        }

        public ts_DataOwnerGroup Owner
        {
            // Queried on each read; null when there is no OwnerId or no matching owner group.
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
