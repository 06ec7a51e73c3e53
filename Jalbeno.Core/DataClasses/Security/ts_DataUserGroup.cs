namespace Jalbeno.DataClasses.Security
{
    /// <summary>
    /// A user's membership in an owner group for one permission area, with or without the right to write.
    /// </summary>
    [Table("ts_usergroup", "usergroupid")]
    public class ts_DataUserGroup : ts_DataPermission
    {
        public int UserGroupId { get; set; }

        public int UserId { get; set; }

        /// <summary>
        /// The area's options, e.g. ContractDataPermissions for contracts.
        /// </summary>
        public int OptionsFlag { get; set; }

        public GroupRight HasWritePermission => HasWriteRight ? GroupRight.Write : GroupRight.Read;
    }
}
