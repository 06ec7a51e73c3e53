using System;
using System.Collections.Generic;
using System.Linq;

namespace Jalbeno.DataClasses.Dispo
{
    /// <summary>
    /// A production (a staged piece) with its genre, work version and planned costs.
    /// </summary>
    [Table("ts_production", "productionid")]
    public class ts_DataProduction : ts_DataObject
    {
        public int ProductionId { get; set; }
        public string Title { get; set; }
        public int? GenreId { get; set; }

        public ts_DataGenre Genre { get; set; }
        public ts_DataWorkVersion WorkVersion { get; set; }
        public List<ts_DataProductionCosts> Costs { get; set; } = new List<ts_DataProductionCosts>();
        public List<ts_DataSeason> Seasons { get; set; } = new List<ts_DataSeason>();
        public List<ts_DataRole> Roles { get; set; } = new List<ts_DataRole>();

        public override bool Equals(object obj) => obj is ts_DataProduction other && other.ProductionId == ProductionId;

        public override int GetHashCode() => ProductionId;

        public override string ToString() => Title;
    }
}
