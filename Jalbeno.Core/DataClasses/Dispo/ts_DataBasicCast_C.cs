using System.Collections.Generic;
using System.Linq;

namespace Jalbeno.DataClasses.Dispo
{
    /// <summary>
    /// The standard casts of the filter's productions for its persons.
    /// </summary>
    public class ts_DataBasicCast_C : List<ts_DataBasicCast>
    {
        public ts_DataBasicCast_C(TsDBA connection, BasicCastFilter filter)
        {
            var productionIds = filter.Productions.Where(p => p != null).Select(p => p.ProductionId).Distinct().ToArray();
            var personIds = filter.Persons.Select(p => p.PersonId).Distinct().ToArray();
            AddRange(ts_DataObject.Load<ts_DataBasicCast>(connection,
                "understudyposition <= @p0 and personid = any(@p1) and roleid in (select roleid from role where productionid = any(@p2))",
                filter.UpToUnderstudyPosition, personIds, productionIds));
        }

        /// <summary>
        /// Loads the role of each entry.
        /// </summary>
        public void LoadRoles()
        {
            foreach (var basicCast in this)
            {
                basicCast.Role = ts_DataObject.Load<ts_DataRole>(null, "roleid = @p0", basicCast.RoleId).FirstOrDefault();
            }
        }
    }
}
