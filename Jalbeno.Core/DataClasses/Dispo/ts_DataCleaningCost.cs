/*
 * Maps the price of one cleaning unit together with its validity range. Period wraps ValidFrom and
 * ValidTo, and CleaningType is queried by id on each access.
 */
using System;
using System.Linq;
using Jalbeno.Framework.Tools;

namespace Jalbeno.DataClasses.Dispo
{
    /// <summary>
    /// The net price of one unit of a cleaning, valid from ValidFrom to ValidTo.
    /// </summary>
    [Table("ts_cleaningcost", "cleaningcostid")]
    public class ts_DataCleaningCost : ts_DataObject
    {
        public int CleaningCostId { get; set; }
        public string Name { get; set; }
        public string Code { get; set; }
        public decimal NetPrice { get; set; }
        public int CleaningTypeId { get; set; }
        public DateTime ValidFrom { get; set; }
        public DateTime ValidTo { get; set; }

        public Zeitraum Period => new Zeitraum(ValidFrom, ValidTo);

        /// <summary>
        /// A new query on every read; the result is null when no type has this id.
        /// </summary>
        public ts_DataCleaningType CleaningType => Load<ts_DataCleaningType>(null, "cleaningtypeid = @p0", CleaningTypeId).FirstOrDefault();

        public override string ToString() => Name;
    }
}
