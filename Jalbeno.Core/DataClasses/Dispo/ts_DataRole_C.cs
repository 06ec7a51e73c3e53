/*
 * Builds the role list for a filter in one pass. It loads all role types, owner groups and roles,
 * then keeps each role whose production is among the filter's productions and, when the filter
 * names role types, whose type is among them. Each kept role gets its production, role type and
 * owner group from these lookups, so its Production and RoleType getters return the set objects
 * instead of querying.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Jalbeno.DataClasses.Dispo
{
    /// <summary>
    /// The roles of the filter's productions, with their production and role type.
    /// </summary>
    public class ts_DataRole_C : List<ts_DataRole>
    {
        public ts_DataRole_C()
        {
        }

        public ts_DataRole_C(TsDBA db, RoleFilter filter)
        {
            // Duplicate ProductionIds among the filter's productions make ToDictionary throw.
            var productions = filter.Productions.ToDictionary(p => p.ProductionId);
            var types = ts_DataObject.Load<ts_DataRoleType>(db).ToDictionary(t => t.RoleTypeId);
            var groups = ts_DataObject.Load<Security.ts_DataOwnerGroup>(db).ToDictionary(g => g.OwnerGroupId);
            // A null RoleType in the filter means no type filter. Membership relies on
            // ts_DataRoleType equality by RoleTypeId.
            var roleTypes = filter.RoleType == null ? null : new HashSet<ts_DataRoleType>(filter.RoleType);
            foreach (var role in ts_DataObject.Load<ts_DataRole>(db))
            {
                // Roles without a production, or with one outside the filter, are skipped before
                // anything is assigned.
                if (!role.ProductionId.HasValue || !productions.TryGetValue(role.ProductionId.Value, out var production))
                {
                    continue;
                }
                role.Production = production;
                role.RoleType = role.RoleTypeId.HasValue && types.TryGetValue(role.RoleTypeId.Value, out var type) ? type : null;
                role.OwnerGroup = role.OwnerGroupId.HasValue && groups.TryGetValue(role.OwnerGroupId.Value, out var group) ? group : null;
                // When a type filter is set, a role whose RoleType reads null is dropped.
                if (roleTypes == null || (role.RoleType != null && roleTypes.Contains(role.RoleType)))
                {
                    Add(role);
                }
            }
        }
    }
}
