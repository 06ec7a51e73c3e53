/*
 * A list of activity cost records; EffectiveCosts groups them by cost type and sums each group's
 * effective values, skipping records that have no cost type.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Jalbeno.DataClasses.Dispo
{
    public class ts_DataActivityCosts_C : List<ts_DataActivityCosts>
    {
        /// <summary>
        /// The effective value per cost type, summed.
        /// </summary>
        public Dictionary<ts_DataProductionCostType, double> EffectiveCosts =>
            this.Where(c => c.CostType != null).GroupBy(c => c.CostType).ToDictionary(g => g.Key, g => g.Sum(c => c.EffectiveValue));
    }
}
