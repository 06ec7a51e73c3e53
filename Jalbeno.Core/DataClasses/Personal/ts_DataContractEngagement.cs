/*
 * Holds a contract's engagement as a stored row: how it is paid, its fee amounts and a start and
 * end date that make up Period. Production and the cost unit are loaded from the database by their
 * ids on every read, with nothing cached. Equality and the hash code go by EngagementId alone.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.Framework.Tools;

namespace Jalbeno.DataClasses.Personal
{
    /// <summary>
    /// A contract's engagement for a role: its fees per performance and rehearsal, or a flat fee, and how they are paid.
    /// </summary>
    [Table("ts_contractengagement", "engagementid")]
    public class ts_DataContractEngagement : ts_DataObject
    {
        public enum eVAbrechnung
        {
            ProVorstellung,
            Pauschal,
            PerProductionPerProducer
        }

        public int EngagementId { get; set; }
        public int ContractId { get; set; }
        public int? RoleId { get; set; }
        public eVAbrechnung PayType { get; set; }
        public double PerformanceFee { get; set; }
        public double RehearsalFee { get; set; }
        public double FlatFee { get; set; }
        public DateTime? FlatFeeDate { get; set; }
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
            // Both tests must pass: an engagement running January to March, asked about a period
            // wholly in May, gives null even with a CostUnitId.
            return CostUnitId.HasValue && Period.OverlapsWith(period) ? Load<ts_DataCostUnit>(null, "costunitid = @p0", CostUnitId.Value).FirstOrDefault() : null;
        }

        /// <summary>
        /// Plain properties set by the caller; they are not loaded from ContractId or RoleId.
        /// </summary>
        public ts_DataContract Contract { get; set; }
        public ts_DataRole Role { get; set; }

        /// <summary>
        /// Instances with the same EngagementId are equal even when their other fields differ.
        /// </summary>
        public override bool Equals(object obj) => obj is ts_DataContractEngagement other && other.EngagementId == EngagementId;

        public override int GetHashCode() => EngagementId;
    }
}
