using System.Collections.Generic;
using System.Linq;
using Jalbeno.Core.Interfaces;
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
        private readonly ICastService m_castService;
        private readonly Dictionary<(int ActivityId, int PersonId), List<ts_DataCast>> m_casts;
        private readonly Dictionary<int, ts_DataActivity> m_activities;

        public CastPerAuffManager(IEnumerable<ts_DataContractDepartment> contracts, IEnumerable<ts_DataActivity> activities, bool showAllCasts,
            ICastService castService = null)
        {
            m_showAllCasts = showAllCasts;
            m_castService = castService;
            Contracts = contracts.ToList();
            Personen = Contracts.Select(c => c.Contract.Person).Distinct().ToList();
            m_activities = activities.ToDictionary(a => a.ActivityId);
            var personIds = Personen.Select(p => p.PersonId).ToArray();
            var activityIds = m_activities.Keys.ToArray();
            m_casts = ts_DataObject.Load<ts_DataCast>(null, "activityid = any(@p0) and personid = any(@p1)", activityIds, personIds)
                                   .GroupBy(c => (c.ActivityId, c.PersonId))
                                   .ToDictionary(g => g.Key, g => g.OrderBy(c => c.CastOrderIndex).ToList());
            foreach (var cast in m_casts.Values.SelectMany(c => c))
            {
                cast.Activity = m_activities[cast.ActivityId];
            }
            WorkAreaContracts = Contracts.OrderBy(c => c.WorkArea.Sort).ThenBy(c => c.WorkArea.Name).ThenBy(c => c.Sort).GroupBy(c => c.WorkArea).ToList();
        }

        public IList<ts_DataContractDepartment> Contracts { get; }

        public IList<ts_DataPerson> Personen { get; }

        /// <summary>
        /// The rows: the work areas of the contracts, by their sort, with their contracts, by theirs.
        /// </summary>
        public IList<IGrouping<ts_DataWorkArea, ts_DataContractDepartment>> WorkAreaContracts { get; }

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

        /// <summary>
        /// The person's casts in the activity with the cancelled ones; null when there are none.
        /// </summary>
        public IList<ts_DataCast> GetCastWithCanceled(ts_DataActivity activity, ts_DataPerson person)
        {
            return m_casts.TryGetValue((activity.ActivityId, person.PersonId), out var casts) && casts.Count > 0 ? casts.ToList() : null;
        }

        public ts_DataActivity GetActivity(int activityId)
        {
            return m_activities.TryGetValue(activityId, out var activity) ? activity : null;
        }

        public ts_DataPerson GetPerson(int personId)
        {
            return Personen.FirstOrDefault(p => p.PersonId == personId);
        }

        /// <summary>
        /// A new, unsaved cast of the contract's person in the role.
        /// </summary>
        /// <param name="shiftCount">What the cast counts for; null: the default.</param>
        public ts_DataCast GetNew(ts_DataActivity activity, ts_DataRole role, ts_DataContractDepartment contract, double? shiftCount = null, int castOrderIndex = 0)
        {
            return new ts_DataCast
            {
                ActivityId = activity.ActivityId,
                Activity = activity,
                PersonId = contract.Contract.PersonId,
                RoleId = role?.RoleId ?? 0,
                Role = role,
                Contract = contract.Contract,
                CastOrderIndex = castOrderIndex,
                CreditableValue = shiftCount
            };
        }

        /// <summary>
        /// Takes a saved cast into the plan.
        /// </summary>
        public void AddCast(ts_DataActivity activity, ts_DataPerson person, ts_DataCast cast)
        {
            if (!m_casts.TryGetValue((activity.ActivityId, person.PersonId), out var casts))
            {
                casts = new List<ts_DataCast>();
                m_casts.Add((activity.ActivityId, person.PersonId), casts);
            }
            casts.Add(cast);
        }

        /// <summary>
        /// Deletes the cast and takes it out of the plan.
        /// </summary>
        public void DeleteCast(ts_DataActivity activity, ts_DataPerson person, ts_DataCast cast)
        {
            Delete(new[] { cast });
            if (m_casts.TryGetValue((activity.ActivityId, person.PersonId), out var casts))
            {
                casts.RemoveAll(c => c.IsDeleted);
            }
        }

        /// <summary>
        /// Deletes all casts of the contract's person in the activity. The note is the history's (another part keeps
        /// the history of casts).
        /// </summary>
        public void DeleteAll(ts_DataActivity activity, ts_DataContract contract, string note)
        {
            if (!m_casts.TryGetValue((activity.ActivityId, contract.PersonId), out var casts))
            {
                return;
            }
            Delete(casts.ToList());
            casts.RemoveAll(c => c.IsDeleted);
        }

        private void Delete(IList<ts_DataCast> casts)
        {
            if (m_castService != null)
            {
                m_castService.DeleteCast(casts);
                return;
            }
            foreach (var cast in casts)
            {
                cast.Delete();
                cast.IsDeleted = true;
            }
        }

        /// <summary>
        /// How many persons of the work area are cast in the activity.
        /// </summary>
        public int GetActivityWorkAreaSum(ts_DataActivity activity, ts_DataWorkArea workArea)
        {
            return CastsOfWorkArea(activity, workArea).Select(c => c.PersonId).Distinct().Count();
        }

        /// <summary>
        /// The persons of the work area cast in the activity, by the production of their role (else the activity's).
        /// </summary>
        public IDictionary<int, int> GetDetailedActivityWorkAreaSum(ts_DataActivity activity, ts_DataWorkArea workArea)
        {
            return CastsOfWorkArea(activity, workArea).GroupBy(c => c.Role?.ProductionId ?? activity.ProductionId ?? 0)
                                                      .ToDictionary(g => g.Key, g => g.Select(c => c.PersonId).Distinct().Count());
        }

        private IEnumerable<ts_DataCast> CastsOfWorkArea(ts_DataActivity activity, ts_DataWorkArea workArea)
        {
            return Contracts.Where(c => c.WorkAreaId == workArea.WorkAreaId)
                            .SelectMany(c => GetCast(activity, c.Contract.Person) ?? new List<ts_DataCast>())
                            .Where(c => !c.IsCanceled);
        }

        /// <summary>
        /// The uncancelled casts of each contract (of the one contract, when given): those made under it or under no
        /// contract.
        /// </summary>
        public Dictionary<ts_DataContract, List<ts_DataCast>> GetCastByContract(ts_DataContract contract = null)
        {
            var castsByPerson = m_casts.Values.SelectMany(casts => casts).Where(cast => !cast.IsCanceled).ToLookup(cast => cast.PersonId);
            return Contracts.Select(c => c.Contract).Where(c => contract == null || c.Equals(contract)).Distinct()
                            .ToDictionary(c => c, c => castsByPerson[c.PersonId].Where(cast => cast.ContractId == null || cast.ContractId == c.ContractId).ToList());
        }
    }
}
