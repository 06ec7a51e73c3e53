using System;
using System.Collections.Generic;
using System.Linq;

namespace Jalbeno.DataClasses.Security
{
    /// <summary>
    /// A user's membership in an owner group for one permission area, with or without the right to write.
    /// </summary>
    [Table("ts_usergroup", "usergroupid")]
    public class ts_DataUserGroup : ts_DataObject
    {
        public int UserGroupId { get; set; }

        public int UserId { get; set; }

        public int OwnerGroupId { get; set; }

        public ts_DataPermission.ts_PermissionArea PermissionArea { get; set; }

        public bool HasWriteRight { get; set; }

        public ts_DataOwnerGroup OwnerGroup => ts_DataObject.Load<ts_DataOwnerGroup>(null, "ownergroupid = @p0", OwnerGroupId).FirstOrDefault();
    }
}
