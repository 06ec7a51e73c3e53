/*
 * Describes a kind of cost or income stored in ts_productioncosttype: CostOrIncome tells which of
 * the two it is, and ProPerformance tells what it is counted per. Equality and hashing go by
 * ProductionCostTypeId alone, so two loads of one row compare equal.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Jalbeno.DataClasses.Dispo
{
    /// <summary>
    /// A kind of cost or income booked on activities and productions.
    /// </summary>
    [Table("ts_productioncosttype", "productioncosttypeid")]
    public class ts_DataProductionCostType : ts_DataObject
    {
        public int ProductionCostTypeId { get; set; }
        public string Name { get; set; }
        public CostIncome CostOrIncome { get; set; }
        public CostsPer ProPerformance { get; set; }

        public override bool Equals(object obj) => obj is ts_DataProductionCostType other && other.ProductionCostTypeId == ProductionCostTypeId;

        public override int GetHashCode() => ProductionCostTypeId;

        public override string ToString() => Name;
    }
}
