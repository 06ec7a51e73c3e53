/*
 * Holds one cost unit row; equality and hash code go by CostUnitId alone, so separately loaded
 * copies of one row compare equal.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Jalbeno.Framework.Tools;

namespace Jalbeno.DataClasses
{
    /// <summary>
    /// A cost unit costs are booked on.
    /// </summary>
    [Table("ts_costunit", "costunitid")]
    public class ts_DataCostUnit : ts_DataObject
    {
        public int CostUnitId { get; set; }
        public string Number { get; set; }
        public string Description { get; set; }
        public string Name { get; set; }
        public int? ProductionId { get; set; }
        public DateTime BookableFrom { get; set; }
        public DateTime BookableTo { get; set; }

        /// <summary>
        /// Built afresh from BookableFrom and BookableTo on each read.
        /// </summary>
        public Zeitraum BookablePeriod => new Zeitraum(BookableFrom, BookableTo);

        /// <summary>
        /// Unsaved units still at id 0 all equal one another.
        /// </summary>
        public override bool Equals(object obj) => obj is ts_DataCostUnit other && other.CostUnitId == CostUnitId;

        public override int GetHashCode() => CostUnitId;

        /// <summary>
        /// Shows Description, not Name.
        /// </summary>
        public override string ToString() => Description;
    }
}
