using System;
using System.Linq;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.Framework.Tools;

namespace Jalbeno.DataClasses.Personal
{
    /// <summary>
    /// An engagement of a contract for a period, in a production and on a cost unit.
    /// </summary>
    [Table("ts_contractengagement", "engagementid")]
    public class ts_DataContractEngagement : ts_DataObject
    {
        public int EngagementId { get; set; }
        public int ContractId { get; set; }
        public int? ProductionId { get; set; }
        public int? CostUnitId { get; set; }
        public DateTime StartDate { get; set; }
        public DateTime EndDate { get; set; }

        public Zeitraum Period => new Zeitraum(StartDate, EndDate);

        public ts_DataProduction Production => ProductionId.HasValue ? Load<ts_DataProduction>(null, "productionid = @p0", ProductionId.Value).FirstOrDefault() : null;

        /// <summary>
        /// The engagement's cost unit when it runs during the period, else null.
        /// </summary>
        public ts_DataCostUnit GetEffectivCostUnit(Zeitraum period)
        {
            return CostUnitId.HasValue && Period.OverlapsWith(period) ? Load<ts_DataCostUnit>(null, "costunitid = @p0", CostUnitId.Value).FirstOrDefault() : null;
        }
    }
}
