using System.Collections.Generic;
using System.Linq;

namespace Jalbeno.DataClasses.Plan
{
    /// <summary>
    /// The plan layouts of the given types, each as the data class of its type.
    /// </summary>
    public class ts_DataPlanLayout_C : List<ts_DataPlanLayout>
    {
        public ts_DataPlanLayout_C(TsDBA db, ts_DataPlanLayout.PlanLayoutType type)
            : this(db, new[] { type })
        {
        }

        public ts_DataPlanLayout_C(TsDBA db, IList<ts_DataPlanLayout.PlanLayoutType> types)
        {
            foreach (var type in types.Distinct())
            {
                switch (type)
                {
                    case ts_DataPlanLayout.PlanLayoutType.Export_Order:
                        AddRange(ts_DataObject.Load<ts_DataOrderExportPlan>(db, "planart = @p0", (int)type));
                        break;
                    case ts_DataPlanLayout.PlanLayoutType.Export_OrderGroup:
                        AddRange(ts_DataObject.Load<ts_DataOrderPositionsExportPlan>(db, "planart = @p0", (int)type));
                        break;
                    case ts_DataPlanLayout.PlanLayoutType.PerformanceBudgetPlan:
                        AddRange(ts_DataObject.Load<ts_DataPerformanceBudgetPlan>(db, "planart = @p0", (int)type));
                        break;
                    case ts_DataPlanLayout.PlanLayoutType.WorkforceCostCalculation:
                        AddRange(ts_DataObject.Load<ts_DataWorkforceCostCalculationPlan>(db, "planart = @p0", (int)type));
                        break;
                    default:
                        AddRange(ts_DataObject.Load<ts_DataPlanLayout>(db, "planart = @p0", (int)type));
                        break;
                }
            }
        }

        /// <summary>
        /// A new, unsaved layout of the type.
        /// </summary>
        public ts_DataPlanLayout GetNew(ts_DataPlanLayout.PlanLayoutType type)
        {
            switch (type)
            {
                case ts_DataPlanLayout.PlanLayoutType.Export_Order:
                    return new ts_DataOrderExportPlan();
                case ts_DataPlanLayout.PlanLayoutType.Export_OrderGroup:
                    return new ts_DataOrderPositionsExportPlan();
                default:
                    return new ts_DataPlanLayout { PlanArt = type };
            }
        }
    }
}
