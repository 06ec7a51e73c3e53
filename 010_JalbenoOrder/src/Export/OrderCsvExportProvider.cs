using Jalbeno.Framework.Annotations;
using Jalbeno.DataClasses.Plan;
using Jalbeno.Framework.Plugins;
using Jalbeno.Order.Properties;

namespace Jalbeno.Order.Export
{
    public class OrderCsvExportProvider : IOrderExportProvider
    {
        /// <summary>
        /// Gets the unique identifier of the plugin.
        /// </summary>
        public string Id
        {
            // Plugin id that identifies this provider; changing it detaches profiles from it.
            get { return "OrderExportPlan"; }
        }

        public string Name
        {
            get { return Resources.OrderCsvExportProvider_Name; }
        }

        /// <summary>
        /// Gets the description of this plugin
        /// </summary>
        public string Description { get; }

        /// <summary>
        /// Gets the normal version of this plugin.
        /// </summary>
        public string Version => "1.0";

        /// <summary>
        /// Gets the revision version of this plugin.
        /// </summary>
        public string Revision => "0";

        /// <summary>
        /// Gets a value indicating whether this plugin is obsolete.
        /// </summary>
        public bool IsObsolete => false;

        /// <summary>
        /// Gets the obsolete description.
        /// </summary>
        [CanBeNull]
        public string ObsoleteDescription => null;

        /// <summary>
        /// Ties the provider to order export plan profiles.
        /// </summary>
        public ts_DataPlanLayout.PlanLayoutType PlanType => ts_DataPlanLayout.PlanLayoutType.OrderExportPlan;

        public bool RunExport(ts_DataPlanLayout exportProfile, out string message)
        {
            // The profile must be a ts_DataOrderExportPlan, or the cast throws.
            return OrderExportPlanGenerator.Export((ts_DataOrderExportPlan) exportProfile, out message);
        }
    }
}
