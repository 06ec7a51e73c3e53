/*
 * Loads the season's role settings and keeps only those whose role is among the given roles,
 * attaching that role object to each kept item.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Jalbeno.DataClasses.Dispo
{
    public class ts_DataRole_Season_C : List<ts_DataRole_Season>
    {
        public ts_DataRole_Season_C(TsDBA db, IEnumerable<ts_DataRole> roles, ts_DataSeason season)
        {
            // Duplicate role ids in roles make ToDictionary throw.
            var byId = roles.ToDictionary(r => r.RoleId);
            foreach (var item in ts_DataObject.Load<ts_DataRole_Season>(db, "seasonid = @p0", season.SeasonId))
            {
                if (byId.TryGetValue(item.RoleId, out var role))
                {
                    item.Role = role;
                    Add(item);
                }
            }
        }
    }
}
