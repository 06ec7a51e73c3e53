namespace Jalbeno.DataClasses.Security
{
    public enum GroupRight
    {
        None,
        Read,
        Write
    }

    public static class ts_DataPermission
    {
        /// <summary>
        /// The areas rights on owner groups are given for.
        /// </summary>
        public enum ts_PermissionArea
        {
            Travel,
            Invoice
        }
    }
}
