using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;

namespace Jalbeno.DataClasses.Dispo
{
    /// <summary>
    /// A production with its colours and cost units.
    /// </summary>
    [Table("ts_production", "productionid")]
    public class ts_DataProduction : ts_DataObject
    {
        public class ProductionFormatSettings
        {
            public Color PerformanceBackColor { get; set; }
        }

        public class PremiereActivityType
        {
            public string ShortName { get; set; }
        }

        public class ProductionPremiere
        {
            public DateTime Date { get; set; }

            public PremiereActivityType ActivityType { get; set; }
        }

        public class ProductionCostUnit
        {
            public ts_DataCostUnit CostUnit { get; set; }
        }

        public int ProductionId { get; set; }
        public string Title { get; set; }
        public int PerformanceBackColorArgb { get; set; }
        public DateTime? PremiereDate { get; set; }
        public string PremiereActivityShortName { get; set; }

        /// <summary>
        /// The first performance; null when none is set.
        /// </summary>
        public ProductionPremiere Premiere => PremiereDate.HasValue ? new ProductionPremiere { Date = PremiereDate.Value, ActivityType = new PremiereActivityType { ShortName = PremiereActivityShortName } } : null;

        public ProductionFormatSettings FormatSettings => new ProductionFormatSettings { PerformanceBackColor = PerformanceBackColorArgb == 0 ? Color.Empty : Color.FromArgb(PerformanceBackColorArgb) };

        /// <summary>
        /// The cost units booked for the production.
        /// </summary>
        public List<ProductionCostUnit> CostUnits => Load<ts_DataCostUnit>(null, "productionid = @p0", ProductionId).Select(c => new ProductionCostUnit { CostUnit = c }).ToList();

        public override bool Equals(object obj) => obj is ts_DataProduction other && other.ProductionId == ProductionId;

        public override int GetHashCode() => ProductionId;

        public override string ToString() => Title;
    }
}
