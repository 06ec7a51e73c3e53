using System.Linq;

namespace Jalbeno.DataClasses.Security
{
    /// <summary>
    /// The right of a user on the data of an owner group in one permission area.
    /// </summary>
    [Table("ts_permission", "permissionid")]
    public class ts_DataPermission : ts_DataObject
    {
        public enum ts_PermissionArea
        {
            Person = 1,
            Resource = 2
        }

        private ts_DataOwnerGroup m_ownerGroup;

        public int PermissionId { get; set; }
        public int UserId { get; set; }
        public int OwnerGroupId { get; set; }
        public ts_PermissionArea PermissionArea { get; set; }
        public bool WriteRight { get; set; }

        public bool HasWriteRight => WriteRight;

        public ts_DataOwnerGroup OwnerGroup
        {
            get => m_ownerGroup ?? (m_ownerGroup = Load<ts_DataOwnerGroup>(null, "ownergroupid = @p0", OwnerGroupId).FirstOrDefault());
            set
            {
                m_ownerGroup = value;
                OwnerGroupId = value?.OwnerGroupId ?? 0;
            }
        }
    }
}
