using System.Collections.Generic;
using System.Linq;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.DataClasses.Global;
using Jalbeno.DataClasses.Personal;
using Jalbeno.DataClasses.Security;

namespace Jalbeno.Dispo.Cast
{
    /// <summary>
    /// Estimated fees of roles not yet cast, per activity of a filter.
    /// </summary>
    public class RoleBonusList : List<RoleBonus>
    {
        /// <summary>
        /// Estimates by the placeholder roles of cost centres; their sizes are kept by another part of the larger
        /// program, so without them there is no estimate.
        /// </summary>
        public static Dictionary<ts_DataActivity, List<NotCastedFeeItem>> GetCalculationFeesByEmptyRoles(ActivityFilter filter, List<ts_DataOwnerGroup> ownerGroups)
        {
            return new Dictionary<ts_DataActivity, List<NotCastedFeeItem>>();
        }

        /// <summary>
        /// For each activity of the filter, the performance fee of each engagement of the contracts in the
        /// activity's production (by the engagement's production or its role's).
        /// </summary>
        public static RoleBonusList GetCalculationBonusByBasicCast(ActivityFilter filter, ts_DataContract_C contracts)
        {
            var result = new RoleBonusList();
            var engagements = contracts.SelectMany(c => c.ContractEngagements)
                                       .Where(e => e.PerformanceFee != 0)
                                       .ToLookup(e => e.ProductionId ?? e.Role?.ProductionId);
            foreach (var activity in new ts_DataActivity_C(ts_evt.aktConnection, filter))
            {
                if (activity.ProductionId == null)
                    continue;
                foreach (var engagement in engagements[activity.ProductionId])
                    result.Add(new RoleBonus(activity, engagement.Role, engagement.Contract, engagement.PerformanceFee));
            }
            return result;
        }
    }

    /// <summary>
    /// The estimated fee of a role (or a contract without role) in an activity.
    /// </summary>
    public class RoleBonus
    {
        private readonly double m_fee;

        public RoleBonus(ts_DataActivity activity, ts_DataRole role, ts_DataContract contract, double fee)
        {
            Activity = activity;
            Role = role;
            Contract = contract;
            m_fee = fee;
        }

        public ts_DataActivity Activity { get; }

        public ts_DataRole Role { get; }

        public ts_DataContract Contract { get; }

        public double GetValue(FeeValuePart part) => (part & FeeValuePart.FeeValue) != 0 ? m_fee : 0d;
    }
}
