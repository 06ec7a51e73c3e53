/*
 * Registers, in the container, the plan settings service and eight named settings pages for the
 * order export profiles: four under keys beginning "Export_Order" and four under
 * "Export_OrderGroup", each ending in General, Columns, Plan or File. The two key sets share the
 * general and column page types but use different plan and file page types. All the work happens
 * in RegisterTypes; OnInitialized does nothing.
 */
using Jalbeno.Core.Forms.Plan;
using Jalbeno.DataClasses.Security;
using Jalbeno.Dispo.Forms;
using Jalbeno.Framework.Composite.Ioc;
using Jalbeno.Framework.Composite.Modularity;

namespace Jalbeno.Order.Forms.Export
{
    /// <summary>
    /// Registers the settings pages of the order export profiles by plan type, for the export plan settings dialog
    /// that OrderExportDialog opens.
    /// </summary>
    [JalbenoProduct(JalbenoProduct.TS_DispoProduct)]
    [JalbenoProduct(JalbenoProduct.JalbenoOrder_Product)]
    [JalbenoProduct(JalbenoProduct.TS_ChorusProduct)]
    [Module(ModuleName = "Order.Export.Forms")]
    [ModuleDependency("Order.Shared")]
    public class OrderExportFormsModule : IModule
    {
        public void RegisterTypes(IContainerRegistry containerRegistry)
        {
            // The service is registered as a singleton only if no module has registered it yet, so
            // an earlier registration is kept rather than replaced.
            if (!containerRegistry.IsRegistered<IPlanSettingsService>())
                containerRegistry.RegisterSingleton<IPlanSettingsService, PlanSettingsService>();
            containerRegistry.Register<IPlanSettingsPage, OrderExportGeneralPlanSettingsPage>("Export_Order.General");
            containerRegistry.Register<IPlanSettingsPage, OrderExportColumnSettingsPage>("Export_Order.Columns");
            containerRegistry.Register<IPlanSettingsPage, OrderExportPlanSettingsPage>("Export_Order.Plan");
            containerRegistry.Register<IPlanSettingsPage, OrderExportFileSettingsPage>("Export_Order.File");
            containerRegistry.Register<IPlanSettingsPage, OrderExportGeneralPlanSettingsPage>("Export_OrderGroup.General");
            containerRegistry.Register<IPlanSettingsPage, OrderExportColumnSettingsPage>("Export_OrderGroup.Columns");
            containerRegistry.Register<IPlanSettingsPage, OrderPositionsExportPlanSettingsPage>("Export_OrderGroup.Plan");
            containerRegistry.Register<IPlanSettingsPage, OrderPositionsExportFileSettingsPage>("Export_OrderGroup.File");
        }

        /// <summary>
        /// Nothing is done after initialization: the module only contributes registrations.
        /// </summary>
        public void OnInitialized(IContainerProvider containerProvider)
        {
        }
    }
}
