namespace Jalbeno.DataClasses.Security
{
    public static class ts_DataPermission
    {
        /// <summary>
        /// The areas rights on owner groups are given for.
        /// </summary>
        public enum ts_PermissionArea
        {
            Personal,
            Privileged,
            AditDispoBeigabe
        }
    }
}
