/*
 * Models one copy of a resource from ts_resourceobject. Its resource is read through the virtual
 * LoadResource, so subclasses can read their own resource kind. Its borrows and costume links are
 * read once and kept, while the condition is queried on every read. HasOpenBorrowReturn and
 * WorkVersion are derived from these loaded parts.
 */
using System.Linq;

namespace Jalbeno.DataClasses.Dispo
{
    /// <summary>
    /// One piece (copy) of a resource, with its condition and its borrows.
    /// </summary>
    [Table("ts_resourceobject", "resourceobjectid")]
    public class ts_DataResourceObject : ts_DataClass
    {
        private ts_DataResource m_resource;
        private ts_DataResourceObjectBorrow_C m_borrows;

        public int ResourceObjectId { get; set; }
        public int? ResourceId { get; set; }
        public override string Name { get; set; }
        public string IdentificationCode { get; set; }
        public double? ResourceValue { get; set; }
        public bool IsArranged { get; set; }
        public bool IsInactive { get; set; }
        public bool IsLocked { get; set; }
        public string Note { get; set; }
        public int? ConditionId { get; set; }

        public ts_DataResource Resource
        {
            // Once a lookup returns a row, it is kept for the life of the instance. A lookup that
            // finds nothing leaves the cache null, so the next read queries again.
            get => m_resource ?? (ResourceId == null ? null : m_resource = LoadResource(ResourceId.Value));
            set
            {
                m_resource = value;
                ResourceId = value?.ResourceId;
            }
        }

        /// <summary>
        /// Overridden by ts_DataNoteResourceObject to read a ts_DataNoteResource instead.
        /// </summary>
        protected virtual ts_DataResource LoadResource(int resourceId) => LoadData<ts_DataResource>("resourceid = @p0", resourceId).FirstOrDefault();

        /// <summary>
        /// Null unless the copy's resource is a score.
        /// </summary>
        public ts_DataWorkVersion WorkVersion => (Resource as ts_DataNoteResource)?.WorkVersion;

        public ts_DataResourceObjectCondition Condition
        {
            get => ConditionId == null ? null : LoadData<ts_DataResourceObjectCondition>("resourceobjectconditionid = @p0", ConditionId).FirstOrDefault();
            set => ConditionId = value?.ResourceObjectConditionId;
        }

        /// <summary>
        /// All borrows of the copy, read once.
        /// </summary>
        public ts_DataResourceObjectBorrow_C Borrows => m_borrows ?? (m_borrows = new ts_DataResourceObjectBorrow_C(ts_evt_Connection, this));

        private static TsDBA ts_evt_Connection => Global.ts_evt.aktConnection;

        /// <summary>
        /// The copy is lent and not yet given back.
        /// </summary>
        public bool HasOpenBorrowReturn => Borrows.Any(b => !b.EndDate.HasValue);

        private ts_DataResourceObjectPersons_C m_partOfCostumes;

        /// <summary>
        /// The costumes the piece is used in.
        /// </summary>
        public ts_DataResourceObjectPersons_C PartOfCostumes => m_partOfCostumes ?? (m_partOfCostumes = new ts_DataResourceObjectPersons_C(this));

        /// <summary>
        /// Uses Name when it is not null or empty, else IdentificationCode, else the numeric id;
        /// for example, an empty Name with a null code and id 42 gives "42".
        /// </summary>
        public string DisplayName => string.IsNullOrEmpty(Name) ? IdentificationCode ?? ResourceObjectId.ToString() : Name;

        public override string ToString() => DisplayName;
    }
}
