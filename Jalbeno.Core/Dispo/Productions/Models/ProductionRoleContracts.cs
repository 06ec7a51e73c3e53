using System;
using System.Collections.Generic;
using System.Linq;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.DataClasses.Personal;
using Jalbeno.Dispo.Cast;

namespace Jalbeno.Dispo.Productions.Models
{
    /// <summary>
    /// The fees of a role in a season. A role that no one is engaged for (no contract, no cast fee, no flat fee) and
    /// that has fees planned for the season is paid with them: per performance, or once when paid flat; rehearsals
    /// once; agency costs and dues in percent of these fees, rounded to cents.
    /// </summary>
    public class ProductionRoleContracts
    {
        public ProductionRoleContracts(ts_DataRole role, ts_DataSeason season, IList<ICast> castFees, IList<ts_DataCast> casts, IList<FeeProductionItems> flatFees,
                                       IList<ts_DataActivity> performances, IList<ts_DataBasicCast> basicCasts, IList<ts_DataContractEngagement> roleContracts,
                                       ts_DataRole_Season roleSeason, CastFeeHelper helper)
        {
            var result = new ProductionRoleContract
            {
                Role = role,
                PersContract = roleContracts.FirstOrDefault()?.Contract,
                UseRoleFee = roleSeason != null && castFees.Count == 0 && flatFees.Count == 0 && roleContracts.Count == 0,
                PerformancePayType = roleSeason?.PayType,
                CastInfo = performances.Select(a => new RoleCastInfo
                {
                    Activity = a,
                    BasicCast = basicCasts.FirstOrDefault(),
                    FeeType = DisplayedFeeType.FeePerformance
                }).ToList()
            };
            if (roleSeason != null)
            {
                var flat = roleSeason.PayType != ts_DataContractEngagement.eVAbrechnung.ProVorstellung;
                result.PerformanceFee = roleSeason.PerformanceFee;
                result.PerformanceTotalFee = flat ? roleSeason.PerformanceFee : roleSeason.PerformanceFee * performances.Count;
                result.RehearsalFee = roleSeason.RehearsalFee;
                result.RehearsalTotalFee = roleSeason.RehearsalFee;
                result.AgencyPercent = roleSeason.AgencyPercent;
                result.DuesPercent = roleSeason.DuesPercent;
                var fees = result.PerformanceTotalFee + result.RehearsalTotalFee;
                result.AgencyFee = Math.Round(fees * roleSeason.AgencyPercent / 100, 2, MidpointRounding.AwayFromZero);
                result.DuesValue = Math.Round(fees * roleSeason.DuesPercent / 100, 2, MidpointRounding.AwayFromZero);
            }
            RoleCs = new List<ProductionRoleContract> { result };
        }

        public IList<ProductionRoleContract> RoleCs { get; }
    }
}
