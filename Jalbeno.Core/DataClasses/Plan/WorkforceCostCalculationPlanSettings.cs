namespace Jalbeno.DataClasses.Plan
{
    /// <summary>
    /// The workforces per stage of a workforce cost calculation plan.
    /// </summary>
    public class WorkforceCostCalculationPlanSettings
    {
        public StageCalculationSettings[] StageCalculationSettings { get; set; }
    }
}
