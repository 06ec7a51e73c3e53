using System;
using System.Linq;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.Framework.Tools;
using System.Collections.Generic;
using Jalbeno.DataClasses.Perso.DutyRosterRelease;
using Jalbeno.DataClasses.Security;
using Jalbeno.DataClasses.Global;
using Jalbeno.DataClasses.Perso;
using Jalbeno.Framework;
using Jalbeno.Framework.Extensions;

namespace Jalbeno.DataClasses.Personal
{
    /// <summary>
    /// A contract's place in a work area of a department for a period, with its sort position there.
    /// </summary>
    [Table("contractdepartment", "contractdepartmentid")]
    public class ts_DataContractDepartment : ts_DataObject
    {
        public int ContractDepartmentId { get; set; }
        public int ContractId { get; set; }
        public int WorkAreaId { get; set; }
        public DateTime StartDate { get; set; }
        public DateTime EndDate { get; set; }
        public int Sort { get; set; }

        public Zeitraum Period => new Zeitraum(StartDate, EndDate);

        private ts_DataContract m_contract;

        public ts_DataContract Contract => m_contract ?? (m_contract = Load<ts_DataContract>(null, "contractid = @p0", ContractId).FirstOrDefault());

        private ts_DataWorkArea m_workArea;

        public ts_DataWorkArea WorkArea => m_workArea ?? (m_workArea = Load<ts_DataWorkArea>(null, "workareaid = @p0", WorkAreaId).FirstOrDefault());

        public override string ToString() => Contract?.Person?.ToString();

        public string SortKey { get; set; }

        public int? DefaultWorkAreaGroupId { get; set; }

        public bool CanCurrentUserWriteOwnData { get; set; }

        public bool CanCurrentUserWriteOwnRegularData { get; set; }

        public ts_DataWorkAreaGroup DefaultWorkAreaGroup => DefaultWorkAreaGroupId.HasValue ? DataObjectCache.Get<ts_DataWorkAreaGroup>(DefaultWorkAreaGroupId.Value) : null;

        /// <summary>
        /// Contracts whose roster shifts are copied from this one (persons of the copy category).
        /// </summary>
        public IList<ts_DataContract> CopyShiftToContracts => new List<ts_DataContract>();

        /// <summary>
        /// The working cycle of the assignment on the date; assignments here have no working cycle.
        /// </summary>
        public ContractPersoWorkingCycle GetContractPersoWorkingCycle(DateTime date)
        {
            return null;
        }
    }
}
