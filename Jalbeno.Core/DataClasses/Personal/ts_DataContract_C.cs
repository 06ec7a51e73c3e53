using System.Collections.Generic;
using System.Linq;
using Jalbeno.DataClasses.Security;

namespace Jalbeno.DataClasses.Personal
{
    /// <summary>
    /// The contracts of a filter with their engagements and owner groups; LoadPersonen adds their persons.
    /// </summary>
    public class ts_DataContract_C : List<ts_DataContract>
    {
        private readonly TsDBA m_db;

        public ts_DataContract_C(TsDBA db, ContractFilter filter)
        {
            m_db = db;
            var groups = ts_DataObject.Load<ts_DataOwnerGroup>(db).ToDictionary(g => g.OwnerGroupId);
            var ownerGroupIds = filter.OwnerGroups == null || filter.OwnerGroups.Count == 0 ? null : new HashSet<int>(filter.OwnerGroups.Select(g => g.OwnerGroupId));
            var engagements = ts_DataObject.Load<ts_DataContractEngagement>(db).ToLookup(e => e.ContractId);
            foreach (var contract in ts_DataObject.Load<ts_DataContract>(db, "startdate <= @p0 and enddate >= @p1", filter.Period.End, filter.Period.Start))
            {
                if (ownerGroupIds != null && !(contract.OwnerGroupId.HasValue && ownerGroupIds.Contains(contract.OwnerGroupId.Value)))
                    continue;
                contract.OwnerGroup = contract.OwnerGroupId.HasValue && groups.TryGetValue(contract.OwnerGroupId.Value, out var group) ? group : null;
                contract.ContractEngagements = engagements[contract.ContractId].ToList();
                foreach (var engagement in contract.ContractEngagements)
                    engagement.Contract = contract;
                Add(contract);
            }
        }

        public void LoadPersonen()
        {
            var persons = ts_DataObject.Load<ts_DataPerson>(m_db).ToDictionary(p => p.PersonId);
            foreach (var contract in this)
                contract.Person = persons.TryGetValue(contract.PersonId, out var person) ? person : null;
        }
    }
}
