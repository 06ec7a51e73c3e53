using System;
using System.Collections.Generic;
using System.Linq;
using Jalbeno.DataClasses.Perso.DutyRosterRelease;
using Jalbeno.DataClasses.Security;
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
    /// A contract's assignment to a work area of a department for a period.
    /// </summary>
    [Table("ts_contractdepartment", "contractdepartmentid")]
    public class ts_DataContractDepartment : ts_DataObject
    {
        public int ContractDepartmentId { get; set; }

        public int ContractId { get; set; }

        public int WorkAreaId { get; set; }

        public DateTime? StartDate { get; set; }

        public DateTime? EndDate { get; set; }

        public string SortKey { get; set; }

        public int? DefaultWorkAreaGroupId { get; set; }

        public bool CanCurrentUserWriteOwnData { get; set; }

        public bool CanCurrentUserWriteOwnRegularData { get; set; }

        public ts_DataContract Contract => DataObjectCache.Get<ts_DataContract>(ContractId);

        public ts_DataWorkArea WorkArea => DataObjectCache.Get<ts_DataWorkArea>(WorkAreaId);

        public ts_DataWorkAreaGroup DefaultWorkAreaGroup => DefaultWorkAreaGroupId.HasValue ? DataObjectCache.Get<ts_DataWorkAreaGroup>(DefaultWorkAreaGroupId.Value) : null;

        public Zeitraum Period => new Zeitraum(StartDate ?? DateTime.MinValue, EndDate ?? DateTime.MaxValue.Date);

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

        public override string ToString() => Contract?.PersonName;
    }
}
