namespace Jalbeno.DataClasses.Security
{
    public partial class ts_DataUser
    {
        /// <summary>
        /// The user's right on the owner group's data in the area: none without membership, read without the right to
        /// write, else edit, or edit and delete.
        /// </summary>
        public GroupRight RightInGroup(ts_DataOwnerGroup ownerGroup, ts_DataPermission.ts_PermissionArea area)
        {
            var group = GetUserGroup(ownerGroup, area);
            if (group == null)
            {
                return GroupRight.None;
            }
            if (!group.HasWriteRight)
            {
                return GroupRight.Read;
            }
            return group.HasDeleteRight ? GroupRight.EditDelete : GroupRight.Edit;
        }
    }
}
