/*
 * Holds the options of a performance budget report. The workforce cost plan is serialized only by
 * its id and loaded from the database the first time WorkforcePlan is read.
 */
using System.Linq;
using Jalbeno.DataClasses.Global;
using Newtonsoft.Json;

namespace Jalbeno.DataClasses.Plan
{
    /// <summary>
    /// The settings of a performance budget plan; the workforce plan is kept by its id.
    /// </summary>
    public class PerformanceBudgetPlanSettings
    {
        private ts_DataWorkforceCostCalculationPlan m_workforcePlan;

        public ts_DataPageSettings PageSettings { get; set; } = new ts_DataPageSettings();

        public bool OnlySum { get; set; }

        public BudgetGroupBy BudgetGroupBy { get; set; }

        public bool WithWorkforces { get; set; }

        public int? WorkforcePlanId { get; set; }

        /// <summary>
        /// JsonIgnore keeps the loaded plan out of the JSON, so only WorkforcePlanId is saved and
        /// restored with the settings.
        /// </summary>
        [JsonIgnore]
        public ts_DataWorkforceCostCalculationPlan WorkforcePlan
        {
            get
            {
                // Loads once and caches the result. If no plan has the id, the field stays null,
                // so every later read queries again.
                if (m_workforcePlan == null && WorkforcePlanId != null)
                    m_workforcePlan = ts_DataObject.Load<ts_DataWorkforceCostCalculationPlan>(ts_evt.aktConnection, "planlayoutid = @p0", WorkforcePlanId.Value).FirstOrDefault();
                return m_workforcePlan;
            }
            set
            {
                // Setting the plan also updates the id. Assigning WorkforcePlanId directly does
                // not clear an already cached plan, so the two can then disagree.
                m_workforcePlan = value;
                WorkforcePlanId = value?.PlanLayoutId;
            }
        }

        public bool WithCalculatedGuestFee { get; set; }

        public bool WithProductionLumpSums { get; set; }

        public bool WithProductionCreationLumpSums { get; set; }
    }
}
