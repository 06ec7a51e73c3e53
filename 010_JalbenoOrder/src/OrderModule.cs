using Jalbeno.Core.Jobs;
using Jalbeno.DataClasses.Security;
using Jalbeno.Framework.Composite.Ioc;
using Jalbeno.Framework.Composite.Modularity;
using Jalbeno.Order.Export;
using Jalbeno.Order.Import;

namespace Jalbeno.Order
{
    /// <summary>
    /// Registers the order console jobs (export and data import), the export manager and its provider. The import job
    /// saves through the IOrderService that Order.Shared registers.
    /// </summary>
    [JalbenoProduct(JalbenoProduct.TS_DispoProduct)]
    [JalbenoProduct(JalbenoProduct.JalbenoOrder_Product)]
    [JalbenoProduct(JalbenoProduct.TS_ChorusProduct)]
    [Module(ModuleName = "Order")]
    [ModuleDependency("Order.Shared")]
    public class OrderModule : IModule
    {
        public void RegisterTypes(IContainerRegistry containerRegistry)
        {
            containerRegistry.Register<IOrderExportProvider, OrderCsvExportProvider>("OrderCsvExportProvider");
            containerRegistry.RegisterSingleton<IOrderExportManager, OrderExportManager>();
            containerRegistry.Register<IJob, OrderExportJob>("OrderExportJob");
            containerRegistry.Register<IJob, OrderDataImportJob>("OrderDataImportJob");
        }

        public void OnInitialized(IContainerProvider containerProvider)
        {
        }
    }
}
