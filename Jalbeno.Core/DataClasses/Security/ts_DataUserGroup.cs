using System.Linq;

namespace Jalbeno.DataClasses.Security
{
    /// <summary>
    /// The right of a user on an owner group in one area of the program.
    /// </summary>
    [Table("ts_usergroup", "usergroupid")]
    public class ts_DataUserGroup : ts_DataObject
    {
        public int UserGroupId { get; set; }
        public int UserId { get; set; }
        public int OwnerGroupId { get; set; }
        public ts_DataPermission.ts_PermissionArea PermissionArea { get; set; }
        public GroupRight HasWritePermission { get; set; }

        public bool HasWriteRight => HasWritePermission == GroupRight.Write;

        public ts_DataOwnerGroup OwnerGroup => Load<ts_DataOwnerGroup>(null, "ownergroupid = @p0", OwnerGroupId).FirstOrDefault();
    }
}
