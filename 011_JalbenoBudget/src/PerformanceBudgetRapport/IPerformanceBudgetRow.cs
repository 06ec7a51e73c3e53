/*
 * Declares what the performance budget report reads from a row. That covers identifying data such
 * as production, event, stage and dates, and royalty and workforce cost totals. It also covers
 * costs and fees filtered by cost types, role category, owner groups and value part.
 */
using System;
using System.Collections.Generic;
using Jalbeno.Budget.WorkforceCostCalculation;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.DataClasses.Personal;
using Jalbeno.DataClasses.Security;
using Jalbeno.Dispo.Cast;

namespace Jalbeno.Budget.PerformanceBudgetRapport
{
    /// <summary>
    /// A row of the performance budget report: a performance (PerformancesBg) or a whole production (ProductionBudget).
    /// </summary>
    public interface IPerformanceBudgetRow
    {
        ts_DataProduction Production { get; }

        string EventName { get; }

        string StageName { get; }

        DateTime Date { get; }

        DateTime? Start { get; }

        string PriceName { get; }

        bool IsPerformance { get; }

        double RoyaltyCosts { get; }

        double RoyaltyMusicCosts { get; }

        double RoyaltyChoreographyCosts { get; }

        double WorkforceTotalFee { get; }

        /// <summary>
        /// Workforce amounts keyed by a string paired with a calculation part. This is the only
        /// settable member, so the map can be filled from outside.
        /// </summary>
        Dictionary<Tuple<string, tsWorkForceCalculationType>, double> WorkForceDic { get; set; }

        double CostsSum { get; }

        double GetCostsSum(HashSet<ts_DataProductionCostType> productionCostTypes);

        object GetFee(FeeOutput output, ts_DataRoleType.RoleTypeCategoryGroups type, IList<MaturityCostType> costType, HashSet<ts_DataOwnerGroup> ownerGroups, FeeValuePart part);
    }
}
