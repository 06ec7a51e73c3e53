/*
 * Builds a list of contracts from a filter by one of two routes. When the filter names a
 * department or work areas, it reads the department assignments that overlap the filter period. It
 * keeps those whose contract passes the period, category and person checks, records each such
 * assignment, and adds each contract once. Otherwise LoadByOwnerGroups reads contracts by period
 * and owner group and attaches their group and engagements in memory. LoadPersonen can afterwards
 * attach persons using the connection kept from construction.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.DataClasses.Global;
using Jalbeno.DataClasses.Perso;
using Jalbeno.DataClasses.Personal;
using Jalbeno.Framework;
using Jalbeno.Framework.Extensions;
using Jalbeno.Framework.Tools;
namespace Jalbeno.DataClasses.Personal
{
    /// <summary>
    /// The contracts a filter selects, with their matching department assignments.
    /// </summary>
    public class ts_DataContract_C : List<ts_DataContract>
    {
        /// <summary>
        /// Filled only on the work-area route. A contract with several matching assignments appears
        /// once in the list but with every assignment here.
        /// </summary>
        private readonly List<ts_DataContractDepartment> m_matching = new List<ts_DataContractDepartment>();

        /// <summary>
        /// Kept so that LoadPersonen reads on the same connection as the constructor.
        /// </summary>
        private readonly TsDBA m_db;

        /// <summary>
        /// With a department or work areas: the contracts placed in them in the period (GetFilterMatchingPersoContracts
        /// gives the placements); else the contracts of the period, of the filter's owner groups if given, with their
        /// group and engagements.
        /// </summary>
        public ts_DataContract_C(TsDBA db, ContractFilter filter)
        {
            m_db = db;
            // Only when both are null does the owner-group route run. An empty Workareas list
            // still takes the work-area route and matches nothing.
            if (filter.Department == null && filter.Workareas == null)
            {
                LoadByOwnerGroups(db, filter);
                return;
            }
            // Work areas given directly win over those of the department. If the department has no
            // work-area list, the id array is empty.
            var workAreaIds = (filter.Workareas ?? filter.Department?.Arbeitsbereiche ?? new List<ts_DataWorkArea>()).Select(w => w.WorkAreaId).ToArray();
            // Missing assignment dates count as open through coalesce with -infinity and infinity.
            // @p1 is the period start and @p2 its end, so an assignment matches when it starts no
            // later than the end and ends no earlier than the start. Each row is passed through
            // DataObjectCache.Merge.
            var assignments = ts_DataObject.Load<ts_DataContractDepartment>(db, "workareaid = any(@p0) and coalesce(startdate, '-infinity') <= @p2 and coalesce(enddate, 'infinity') >= @p1",
                                                                            workAreaIds, filter.Period.Start.Date, filter.Period.End.Date)
                                            .Select(DataObjectCache.Merge).ToList();
            // Null when the filter names no persons, which disables the person check. An empty
            // person list keeps no contract.
            var persons = filter.Persons?.Select(p => p.PersonId).ToHashSet();
            foreach (var assignment in assignments)
            {
                var contract = assignment.Contract;
                // Skips the assignment in four cases: its contract can't be loaded; the contract
                // period doesn't overlap the filter period, boundaries included; ContractTypeTypes
                // is given and lacks the contract type's category; or a person set exists without
                // the contract's person.
                if (contract == null || !contract.Period.OverlapsWith(filter.Period, PeriodComparisonType.IncludeBoundaries) ||
                    (filter.ContractTypeTypes != null && !filter.ContractTypeTypes.Contains(contract.ContractType.ContractTypesCategory)) ||
                    (persons != null && !persons.Contains(contract.PersonId)))
                {
                    continue;
                }
                m_matching.Add(assignment);
                // Contains uses ts_DataContract.Equals, which compares ContractId, so separate
                // instances of one contract are added only once.
                if (!Contains(contract))
                {
                    Add(contract);
                }
            }
        }

        private void LoadByOwnerGroups(TsDBA db, ContractFilter filter)
        {
            // All owner groups are read once into a dictionary, so each contract's group is found
            // in memory instead of by a query per contract.
            var groups = ts_DataObject.Load<Security.ts_DataOwnerGroup>(db).ToDictionary(g => g.OwnerGroupId);
            // A null or empty OwnerGroups list means no group restriction.
            var ownerGroupIds = filter.OwnerGroups == null || filter.OwnerGroups.Count == 0 ? null : new HashSet<int>(filter.OwnerGroups.Select(g => g.OwnerGroupId));
            // All engagements are read and grouped by contract id. The lookup yields an empty
            // group for a contract without engagements.
            var engagements = ts_DataObject.Load<ts_DataContractEngagement>(db).ToLookup(e => e.ContractId);
            // Overlap test: the contract starts by the filter end and ends on or after the filter
            // start. Under SQL comparison rules, rows with a null start or end date don't satisfy
            // it.
            foreach (var contract in ts_DataObject.Load<ts_DataContract>(db, "startdate <= @p0 and enddate >= @p1", filter.Period.End, filter.Period.Start))
            {
                // With a group restriction in place, a contract without an OwnerGroupId is
                // dropped.
                if (ownerGroupIds != null && !(contract.OwnerGroupId.HasValue && ownerGroupIds.Contains(contract.OwnerGroupId.Value)))
                    continue;
                // An OwnerGroupId missing from the dictionary leaves OwnerGroup null.
                contract.OwnerGroup = contract.OwnerGroupId.HasValue && groups.TryGetValue(contract.OwnerGroupId.Value, out var group) ? group : null;
                contract.ContractEngagements = engagements[contract.ContractId].ToList();
                // Each engagement points back to this same contract instance.
                foreach (var engagement in contract.ContractEngagements)
                    engagement.Contract = contract;
                Add(contract);
            }
        }

        public IEnumerable<ts_DataContractDepartment> GetFilterMatchingPersoContracts()
        {
            return m_matching;
        }

        /// <summary>
        /// Reads the persons of the contracts.
        /// </summary>
        public void LoadPersonen(PersonPreload preload = PersonPreload.None)
        {
            // Reads all persons in one query and matches them by PersonId. A contract whose person
            // isn't found gets null, so its Person getter later falls back to the data cache
            // lookup.
            var persons = ts_DataObject.Load<ts_DataPerson>(m_db).ToDictionary(p => p.PersonId);
            foreach (var contract in this)
                contract.Person = persons.TryGetValue(contract.PersonId, out var person) ? person : null;
        }

        /// <summary>
        /// Reads the roles of the contracts; contracts here carry no roles.
        /// </summary>
        public void LoadRolleContract(bool onlyActual)
        {
        }
    }
}
