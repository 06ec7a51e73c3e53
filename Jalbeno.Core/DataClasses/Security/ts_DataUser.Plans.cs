using System.Linq;

namespace Jalbeno.DataClasses.Security
{
    public partial class ts_DataUser
    {
        /// <summary>
        /// Whether the user may write plans of the owner group (none: any plan): with the write right on the group in
        /// the plan area.
        /// </summary>
        public bool CanWritePlan(ts_DataOwnerGroup owner = null)
        {
            return UserGroups.Any(p => p.PermissionArea == ts_DataPermission.ts_PermissionArea.PlanLayoutArt && p.HasWriteRight
                                       && (owner == null || p.OwnerGroupId == owner.OwnerGroupId));
        }
    }
}
