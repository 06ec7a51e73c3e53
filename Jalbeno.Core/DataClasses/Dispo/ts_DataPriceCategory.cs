using System;
using System.Collections.Generic;
using System.Linq;

namespace Jalbeno.DataClasses.Dispo
{
    /// <summary>
    /// A price category: its prices at full and at low occupancy and the income of a sold-out house.
    /// </summary>
    [Table("ts_pricecategory", "pricecategoryid")]
    public class ts_DataPriceCategory : ts_DataObject
    {
        public int PriceCategoryId { get; set; }
        public string ShortName { get; set; }
        public double AveragePriceFull { get; set; }
        public double AveragePriceEmpty { get; set; }
        public double? IncomeMax { get; set; }

        /// <summary>
        /// The average ticket price at the occupancy (percent): from the price at an empty house to that at a full one.
        /// </summary>
        public double GetAveragePrice(int occupancyPercent)
        {
            var percent = Math.Max(0, Math.Min(100, occupancyPercent));
            return AveragePriceEmpty + (AveragePriceFull - AveragePriceEmpty) * percent / 100d;
        }

        public override bool Equals(object obj) => obj is ts_DataPriceCategory other && other.PriceCategoryId == PriceCategoryId;

        public override int GetHashCode() => PriceCategoryId;
    }
}
