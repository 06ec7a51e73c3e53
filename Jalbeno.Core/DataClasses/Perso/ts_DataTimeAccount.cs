using System;
using System.Collections.Generic;
using System.Linq;
using Jalbeno.DataClasses.Personal;
using Jalbeno.DataClasses.TimeAccountSettings;

namespace Jalbeno.DataClasses.Perso
{
    /// <summary>
    /// An account fees are booked on; accounts with the formula 4020 are fee accounts with a maturity cost type.
    /// </summary>
    [Table("ts_timeaccount", "timeaccountid")]
    public class ts_DataTimeAccount : ts_DataObject
    {
        public const int FeeFormula = 4020;

        public int TimeAccountId { get; set; }
        public string Name { get; set; }
        public int Formula { get; set; }
        public MaturityCostType MaturityCostType { get; set; }

        public object Settings => Formula == FeeFormula ? new FeeAndSalarySettings { MaturityCostType = MaturityCostType } : null;

        public override bool Equals(object obj) => obj is ts_DataTimeAccount other && other.TimeAccountId == TimeAccountId;

        public override int GetHashCode() => TimeAccountId;

        public override string ToString() => Name;
    }
}
