namespace Jalbeno.Core.Plan
{
    /// <summary>
    /// Who may see and change which plans.
    /// </summary>
    public interface IPlanPermissionsSettingsService
    {
    }

    public class PlanPermissionsSettingsService : IPlanPermissionsSettingsService
    {
    }

    /// <summary>
    /// Plans built from activities.
    /// </summary>
    public interface IActivityBasedPlanService
    {
    }

    public class ActivityBasedPlanService : IActivityBasedPlanService
    {
    }
}
