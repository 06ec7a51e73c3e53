using Jalbeno.DataClasses.Plan;
using Jalbeno.Framework.Plugins;

namespace Jalbeno.Core.Export
{
    /// <summary>
    /// An export provider that runs export profiles (plan layouts) of its plan type.
    /// </summary>
    public interface IConfigurableExportProvider : IPlugin
    {
        ts_DataPlanLayout.PlanLayoutType PlanType { get; }

        bool RunExport(ts_DataPlanLayout exportProfile, out string message);
    }
}
