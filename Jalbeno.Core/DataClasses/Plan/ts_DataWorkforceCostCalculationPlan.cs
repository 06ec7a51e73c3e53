using Newtonsoft.Json;

namespace Jalbeno.DataClasses.Plan
{
    /// <summary>
    /// A workforce cost calculation plan; its settings (the workforces per stage) are the layout's JSON settings.
    /// </summary>
    public class ts_DataWorkforceCostCalculationPlan : ts_DataPlanLayout
    {
        [NotStored]
        public WorkforceCostCalculationPlanSettings PlanSettings
        {
            get => JsonConvert.DeserializeObject<WorkforceCostCalculationPlanSettings>(Settings ?? "{}");
            set => Settings = JsonConvert.SerializeObject(value);
        }
    }
}
