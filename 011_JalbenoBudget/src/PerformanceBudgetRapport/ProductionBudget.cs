/*
 * Budget row for a whole production rather than for one performance. The event, stage, start and
 * price members are null, royalty and workforce amounts are zero, and WorkForceDic ignores
 * assignment. Fees are summed from the cast fee items and the uncast fee items, and costs from the
 * production cost entries, each under optional filters.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Jalbeno.Budget.WorkforceCostCalculation;
using Jalbeno.Core.Artistic.PersonPayOffReport;
using Jalbeno.Core.Forms.Plan;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.DataClasses.Personal;
using Jalbeno.DataClasses.Security;
using Jalbeno.Dispo.Cast;
using Jalbeno.Dispo.Productions.Models;
using Jalbeno.Framework.Extensions;

namespace Jalbeno.Budget.PerformanceBudgetRapport
{
	public class ProductionBudget : IPerformanceBudgetRow
	{
		public ProductionBudget(ts_DataProduction production)
		{
			Production = production;
			FeeItems = new List<FeeProductionItems>();
			UncastedFeeItems = new List<NotCastedFeeItem>();
			
		}

		public ts_DataProduction Production { get; }

		public string EventName => null;
		
		public string StageName => null;
		
		public DateTime Date { get; set; }

		public DateTime? Start => null;

		public string PriceName => null;

		public bool IsPerformance => false;

		public double RoyaltyCosts => 0.0;
		public double RoyaltyMusicCosts => 0;
		public double RoyaltyChoreographyCosts => 0;

		public double WorkforceTotalFee => 0;

		public Dictionary<Tuple<string, tsWorkForceCalculationType>, double> WorkForceDic { get => null; set {} }

		/// <summary>
		/// NonCastRoles sums only uncast items, CastRoles only cast items, and any other output
		/// sums both. A type of 0, an empty costType list, or null or empty ownerGroups each mean
		/// no filter; costType itself must not be null.
		/// </summary>
		public object GetFee(FeeOutput output, ts_DataRoleType.RoleTypeCategoryGroups type, IList<MaturityCostType> costType, HashSet<ts_DataOwnerGroup> ownerGroups, FeeValuePart part = FeeValuePart.FeeGlobalNet)
		{
			double result = 0.0;

			if(output != FeeOutput.NonCastRoles ) 
			{
				
				var itemEnumFull = FeeItems.AsEnumerable();
				
				if (type !=0)
					itemEnumFull = itemEnumFull.Where(n => n.Role != null && type.HasFlag(n.Role.RoleType.MainTypeCategoryArea));

				if (costType.Count > 0)
					itemEnumFull = itemEnumFull.Where(n => n.CostType.EqualsAny( costType));

				if (ownerGroups != null && ownerGroups.Count > 0)
					itemEnumFull = itemEnumFull.Where(n => n.Role != null && ownerGroups.Contains(n.Role.OwnerGroup));

				result = itemEnumFull.Sum(n => n.GetValue(part));
			}
			
			if (output != FeeOutput.CastRoles)
			{

				var itemEnum2 = UncastedFeeItems.AsEnumerable();
				
				if (type != 0)
					itemEnum2 = itemEnum2.Where(n => n.Role == null || type.HasFlag(n.Role.RoleType.MainTypeCategoryArea));

				if (costType.Count > 0)
					itemEnum2 = itemEnum2.Where(n => n.CostType.EqualsAny(costType));

				if (ownerGroups != null && ownerGroups.Count > 0)
					itemEnum2 = itemEnum2.Where(n => ownerGroups.Contains(n.OwnerGroup));

				result += itemEnum2.Sum(n => n.GetValue(part));
			}

			return result;
		}

		public bool IsCreationCostsRow { get; set; }
		
		public DisplayedFeeType FeeType { get; set; }
		public IList<FeeProductionItems> FeeItems { get; set; }
		public IList<NotCastedFeeItem> UncastedFeeItems { get; set; }
		public IList<ts_DataProductionCosts> Costs { get; set; }

		public double CostsSum => GetCostsSum(null);

		/// <summary>
		/// Returns 0 when Costs is null; a null or empty type set sums all ProjectedCosts, e.g.
		/// entries of 100 and 50 where only the first type is in the set give 100.
		/// </summary>
		public double GetCostsSum(HashSet<ts_DataProductionCostType> productionCostTypes)
		{
			var sum = Costs?.AsEnumerable();
			if (sum == null)
				return 0.0;
			if (productionCostTypes != null && productionCostTypes.Count > 0)
				sum = sum.Where(c => productionCostTypes.Contains(c.Cost));
			return sum.Sum(n => n.ProjectedCosts);
		}
	}
}
