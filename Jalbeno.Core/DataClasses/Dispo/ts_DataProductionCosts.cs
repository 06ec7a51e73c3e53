/*
 * Holds one projected cost row of a production from ts_productioncosts; Cost is filled by
 * ts_DataProduction_C.LoadCosts from ProductionCostTypeId, and is null when that id has no match.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Jalbeno.DataClasses.Dispo
{
    [Table("ts_productioncosts", "productioncostsid")]
    public class ts_DataProductionCosts : ts_DataObject
    {
        public int ProductionCostsId { get; set; }
        public int ProductionId { get; set; }
        public int? ProductionCostTypeId { get; set; }
        public DateTime CalculationDate { get; set; }
        public double ProjectedCosts { get; set; }

        public ts_DataProductionCostType Cost { get; set; }
    }
}
