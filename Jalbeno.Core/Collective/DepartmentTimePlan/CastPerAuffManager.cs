using System.Collections.Generic;
using System.Linq;
using Jalbeno.DataClasses;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.DataClasses.Personal;

namespace Jalbeno.Collective.DepartmentTimePlan
{
    /// <summary>
    /// The contracts of the plan's work areas and their persons' casts in the plan's activities.
    /// </summary>
    public class CastPerAuffManager
    {
        private readonly bool m_showAllCasts;
        private readonly Dictionary<(int ActivityId, int PersonId), List<ts_DataCast>> m_casts;

        public CastPerAuffManager(IEnumerable<ts_DataContractDepartment> contracts, IEnumerable<ts_DataActivity> activities, bool showAllCasts)
        {
            m_showAllCasts = showAllCasts;
            Contracts = contracts.ToList();
            Personen = Contracts.Select(c => c.Contract.Person).Distinct().ToList();
            var personIds = Personen.Select(p => p.PersonId).ToArray();
            var activityIds = activities.Select(a => a.ActivityId).ToArray();
            m_casts = ts_DataObject.Load<ts_DataCast>(null, "activityid = any(@p0) and personid = any(@p1)", activityIds, personIds)
                                   .GroupBy(c => (c.ActivityId, c.PersonId))
                                   .ToDictionary(g => g.Key, g => g.OrderBy(c => c.CastOrderIndex).ToList());
        }

        public IList<ts_DataContractDepartment> Contracts { get; }

        public IList<ts_DataPerson> Personen { get; }

        /// <summary>
        /// The person's casts in the activity, without cancelled casts unless all casts are shown; null when there are
        /// none.
        /// </summary>
        public IList<ts_DataCast> GetCast(ts_DataActivity activity, ts_DataPerson person)
        {
            if (!m_casts.TryGetValue((activity.ActivityId, person.PersonId), out var casts))
            {
                return null;
            }
            var shown = casts.Where(c => m_showAllCasts || !c.IsCanceled).ToList();
            return shown.Count == 0 ? null : shown;
        }
    }
}
