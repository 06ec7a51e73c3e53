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
        private readonly List<ts_DataContractDepartment> m_matching = new List<ts_DataContractDepartment>();

        public ts_DataContract_C(TsDBA db, ContractFilter filter)
        {
            var workAreaIds = (filter.Workareas ?? filter.Department?.Arbeitsbereiche ?? new List<ts_DataWorkArea>()).Select(w => w.WorkAreaId).ToArray();
            var assignments = ts_DataObject.Load<ts_DataContractDepartment>(db, "workareaid = any(@p0) and coalesce(startdate, '-infinity') <= @p2 and coalesce(enddate, 'infinity') >= @p1",
                                                                            workAreaIds, filter.Period.Start.Date, filter.Period.End.Date)
                                            .Select(DataObjectCache.Merge).ToList();
            var persons = filter.Persons?.Select(p => p.PersonId).ToHashSet();
            foreach (var assignment in assignments)
            {
                var contract = assignment.Contract;
                if (contract == null || !contract.Period.OverlapsWith(filter.Period, PeriodComparisonType.IncludeBoundaries) ||
                    (filter.ContractTypeTypes != null && !filter.ContractTypeTypes.Contains(contract.ContractType.ContractTypesCategory)) ||
                    (persons != null && !persons.Contains(contract.PersonId)))
                {
                    continue;
                }
                m_matching.Add(assignment);
                if (!Contains(contract))
                {
                    Add(contract);
                }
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
            DataObjectCache.All<ts_DataPerson>();
        }

        /// <summary>
        /// Reads the roles of the contracts; contracts here carry no roles.
        /// </summary>
        public void LoadRolleContract(bool onlyActual)
        {
        }
    }
}
