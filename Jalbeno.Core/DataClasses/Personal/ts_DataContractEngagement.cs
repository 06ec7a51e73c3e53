using System;
using System.Collections.Generic;
using System.Linq;
using Jalbeno.DataClasses.Dispo;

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

        public ts_DataContract Contract { get; set; }
        public ts_DataRole Role { get; set; }

        public override bool Equals(object obj) => obj is ts_DataContractEngagement other && other.EngagementId == EngagementId;

        public override int GetHashCode() => EngagementId;
    }
}
