using System;
using System.Collections.Generic;
using System.Linq;

namespace Jalbeno.DataClasses.Dispo
{
    /// <summary>
    /// The basic casts of the filter's roles in its season.
    /// </summary>
    public class ts_DataBasicCast_C : List<ts_DataBasicCast>
    {
        public ts_DataBasicCast_C(TsDBA db, BasicCastFilter filter)
        {
            var roles = filter.Roles.ToDictionary(r => r.RoleId);
            foreach (var basicCast in ts_DataObject.Load<ts_DataBasicCast>(db, "seasonid = @p0", filter.Season.SeasonId))
            {
                if (roles.TryGetValue(basicCast.RoleId, out var role))
                {
                    basicCast.Role = role;
                    Add(basicCast);
                }
            }
        }
    }
}
