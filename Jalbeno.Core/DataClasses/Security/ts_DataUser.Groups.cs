using System.Collections.Generic;
using System.Linq;

namespace Jalbeno.DataClasses.Security
{
    /// <summary>
    /// The user's rights on owner groups.
    /// </summary>
    public partial class ts_DataUser
    {
        public int? PrimaryGroupId { get; set; }

        public ts_DataOwnerGroup PrimaerGruppe => PrimaryGroupId.HasValue ? Load<ts_DataOwnerGroup>(null, "ownergroupid = @p0", PrimaryGroupId.Value).FirstOrDefault() : null;

        /// <summary>
        /// The user's permission on the owner group in the area, or null when the user has none.
        /// </summary>
        public ts_DataPermission GetUserGroup(ts_DataOwnerGroup ownerGroup, ts_DataPermission.ts_PermissionArea area)
        {
            if (ownerGroup == null)
                return null;

            return UserGroups.FirstOrDefault(p => p.PermissionArea == area && p.OwnerGroupId == ownerGroup.OwnerGroupId);
        }

        /// <summary>
        /// The resource groups the user may write to.
        /// </summary>
        public IEnumerable<ts_DataOwnerGroup> GetWritableResourceOwnerGroups()
        {
            return UserGroups.Where(p => p.PermissionArea == ts_DataPermission.ts_PermissionArea.Resource && p.HasWriteRight).Select(p => p.OwnerGroup);
        }

        /// <summary>
        /// The user may write to a resource group of the module.
        /// </summary>
        public bool CanWriteResources(ts_Module module)
        {
            return UserGroups.Any(p => p.PermissionArea == ts_DataPermission.ts_PermissionArea.Resource && p.HasWriteRight && p.OwnerGroup != null && (p.OwnerGroup.Modul & module) != 0);
        }

        /// <summary>
        /// The first group by sort order that the user may write to in the area, limited to the given modules.
        /// </summary>
        public ts_DataOwnerGroup GetDefaultGroup(ts_DataPermission.ts_PermissionArea area, IEnumerable<ts_Module> modules = null)
        {
            var moduleList = modules?.ToList();
            return UserGroups.Where(p => p.PermissionArea == area && p.HasWriteRight)
                             .Select(p => p.OwnerGroup)
                             .Where(g => g != null && (moduleList == null || moduleList.Any(m => (g.Modul & m) != 0)))
                             .OrderBy(g => g.Sort)
                             .FirstOrDefault();
        }
    }
}
