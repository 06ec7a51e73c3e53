using System;
using System.Collections.Generic;
using System.Linq;

namespace Jalbeno.DataClasses.Dispo
{
    /// <summary>
    /// A cost or income of an activity: the planned value and, once known, the actual one.
    /// </summary>
    [Table("ts_activitycosts", "activitycostsid")]
    public class ts_DataActivityCosts : ts_DataObject
    {
        public int ActivityCostsId { get; set; }
        public int ActivityId { get; set; }
        public int ProductionCostTypeId { get; set; }
        public double PlannedValue { get; set; }
        public double? ActualValue { get; set; }

        public ts_DataProductionCostType CostType { get; set; }

        /// <summary>
        /// The actual value where there is one, else the planned value.
        /// </summary>
        public double EffectiveValue => ActualValue ?? PlannedValue;
    }
}
