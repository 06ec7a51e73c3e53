/*
 * Holds one role's season fees as ProductionRoleContracts fills them: the rates, the totals, the
 * percentages and the amounts derived from them.
 */
using System.Collections.Generic;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.DataClasses.Personal;

namespace Jalbeno.Dispo.Productions.Models
{
    /// <summary>
    /// A role's fees for the season: with UseRoleFee the fees planned for the role because no one is engaged for it.
    /// </summary>
    public class ProductionRoleContract
    {
        public ts_DataRole Role { get; set; }

        public ts_DataContract PersContract { get; set; }

        /// <summary>
        /// True only when season data exists for the role and there are no cast fees, no flat fees
        /// and no role contracts.
        /// </summary>
        public bool UseRoleFee { get; set; }

        /// <summary>
        /// Null when the role has no season data.
        /// </summary>
        public ts_DataContractEngagement.eVAbrechnung? PerformancePayType { get; set; }

        public IList<RoleCastInfo> CastInfo { get; set; } = new List<RoleCastInfo>();

        public double PerformanceFee { get; set; }

        /// <summary>
        /// The per-performance fee times the number of performances, or the fee once when paid
        /// flat. For example, 200 for each of 3 performances gives 600.
        /// </summary>
        public double PerformanceTotalFee { get; set; }

        public double CoverPerformanceTotalFee { get; set; }

        public double RehearsalFee { get; set; }

        public double RehearsalTotalFee { get; set; }

        public double AgencyPercent { get; set; }

        public double DuesPercent { get; set; }

        /// <summary>
        /// A percentage of the performance and rehearsal totals together, rounded to cents.
        /// </summary>
        public double AgencyFee { get; set; }

        public double DuesValue { get; set; }

        public double TravelCostsFlat { get; set; }

        public double TravelCostsPerformanceTotal { get; set; }

        public double OvernightCostsFlat { get; set; }

        public double OvernightCostsPerformanceTotal { get; set; }
    }
}
