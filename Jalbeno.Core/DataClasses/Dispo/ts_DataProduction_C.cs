using System;
using System.Collections.Generic;
using System.Linq;

namespace Jalbeno.DataClasses.Dispo
{
    public class ts_DataProduction_C : List<ts_DataProduction>
    {
        private readonly TsDBA m_db;

        public ts_DataProduction_C()
        {
        }

        public ts_DataProduction_C(TsDBA db)
        {
            m_db = db;
        }

        /// <summary>
        /// The production that solo rehearsals are planned in; null if there is none.
        /// </summary>
        public static ts_DataProduction GetSoliRehearsalProduction()
        {
            return new ts_DataQuery().Add("issolirehearsal").Load<ts_DataProduction>(Global.ts_evt.aktConnection).FirstOrDefault();
        }

        /// <summary>
        /// The productions with an activity in the filter's period (else its season's), in which one of the filter's
        /// cast persons is cast when it names some; with owner groups, only productions with a role of one of them.
        /// </summary>
        public ts_DataProduction_C(TsDBA db, ProductionFilter filter, IEnumerable<Security.ts_DataOwnerGroup> ownerGroups = null)
            : this(db)
        {
            var period = filter.Period ?? filter.Season.Period;
            var activities = ts_DataObject.Load<ts_DataActivity>(db, "starttime >= @p0 and starttime <= @p1", period.Start, period.End);
            if (filter.CastedPersons != null)
            {
                var casted = new HashSet<int>(ts_DataObject.Load<ts_DataCast>(db, "activityid = any(@p0) and personid = any(@p1) and not canceled",
                    activities.Select(a => a.ActivityId).ToArray(), filter.CastedPersons.Select(p => p.PersonId).ToArray()).Select(c => c.ActivityId));
                activities = activities.Where(a => casted.Contains(a.ActivityId)).ToList();
            }
            var ids = new HashSet<int>(activities.Where(a => a.ProductionId.HasValue).Select(a => a.ProductionId.Value));
            var groupIds = ownerGroups?.Select(g => (int?)g.OwnerGroupId).ToList();
            AddRange(ts_DataObject.Load<ts_DataProduction>(db).Where(p => ids.Contains(p.ProductionId))
                                  .Where(p => groupIds == null || p.Roles.Any(r => groupIds.Contains(r.OwnerGroupId))));
        }

        /// <summary>
        /// Loads the planned costs of the productions.
        /// </summary>
        public void LoadCosts()
        {
            var types = ts_DataObject.Load<ts_DataProductionCostType>(m_db).ToDictionary(t => t.ProductionCostTypeId);
            var costs = ts_DataObject.Load<ts_DataProductionCosts>(m_db).ToLookup(c => c.ProductionId);
            foreach (var production in this)
            {
                production.Costs = costs[production.ProductionId].ToList();
                foreach (var cost in production.Costs)
                {
                    cost.Cost = cost.ProductionCostTypeId.HasValue && types.TryGetValue(cost.ProductionCostTypeId.Value, out var type) ? type : null;
                }
            }
        }

        /// <summary>
        /// Loads the genres of the productions.
        /// </summary>
        public void LoadSeasons()
        {
            var genres = ts_DataObject.Load<ts_DataGenre>(m_db).ToDictionary(g => g.GenreId);
            foreach (var production in this)
            {
                production.Genre = production.GenreId.HasValue && genres.TryGetValue(production.GenreId.Value, out var genre) ? genre : null;
            }
        }

        /// <summary>
        /// Loads the roles of the productions (of the owner groups, when given).
        /// </summary>
        public void LoadRoles(IList<Security.ts_DataOwnerGroup> ownerGroups)
        {
            var roles = new ts_DataRole_C(m_db, new RoleFilter { Productions = this });
            var groups = ownerGroups == null ? null : new HashSet<Security.ts_DataOwnerGroup>(ownerGroups);
            foreach (var production in this)
            {
                production.Roles = roles.Where(r => r.Production.Equals(production) && (groups == null || (r.OwnerGroup != null && groups.Contains(r.OwnerGroup)))).ToList();
            }
        }

        public void LoadCostUnits()
        {
        }

        /// <summary>
        /// Reads the time flows of the productions; productions here keep none.
        /// </summary>
        public void LoadTimeFlows()
        {
        }
    }
}
