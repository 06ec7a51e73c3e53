/*
 * Holds the criteria for selecting contracts: a period, owner groups, work areas or a department,
 * contract type categories and persons. It also holds flags that name which related data to load
 * along with them. It contains no logic of its own.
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
    /// Selects contracts by the work areas (or the department) they are assigned to in a period.
    /// </summary>
    public class ContractFilter
    {
        public Zeitraum Period { get; set; }

        public IList<Security.ts_DataOwnerGroup> OwnerGroups { get; set; }

        public bool OnlyMainDepartment { get; set; }

        public IList<ts_DataWorkArea> Workareas { get; set; }

        public ts_DataDepartment Department { get; set; }

        public IList<ts_DataContractType.ts_ContractTypesCategory> ContractTypeTypes { get; set; }

        public IEnumerable<ts_DataPerson> Persons { get; set; }

        public PreLoading PreLoadingData { get; set; }

        /// <summary>
        /// Each value is its own bit, so values combine. For example, Departments | Person gives 6,
        /// and None (0) sets no bit.
        /// </summary>
        [Flags]
        public enum PreLoading
        {
            None = 0,
            ContractTypesCategory = 1,
            Departments = 2,
            Person = 4,
            Rolle = 8
        }
    }
}
