/*
 * Plugs the order features into the host application as a module. RegisterTypes places the order
 * service, a settings page and the order list control in the container. OnInitialized then
 * resolves the registrar, adds the string resources, and registers two views, their show commands,
 * one menu action and an add-order command.
 */
using Jalbeno.Core;
using Jalbeno.Core.ActionConfigurations;
using Jalbeno.Core.Actions;
using Jalbeno.Core.Commands;
using Jalbeno.Core.Forms;
using Jalbeno.DataClasses.Security;
using Jalbeno.Framework.Composite.Ioc;
using Jalbeno.Framework.Composite.Modularity;
using Jalbeno.Order.Forms.Properties;

namespace Jalbeno.Order.Forms
{
    /// <summary>
    /// These attributes list the three products under which the module is included.
    /// </summary>
    [JalbenoProduct(JalbenoProduct.TS_DispoProduct)]
    [JalbenoProduct(JalbenoProduct.JalbenoOrder_Product)]
    [JalbenoProduct(JalbenoProduct.TS_ChorusProduct)]
    [Module(ModuleName = "Order.Shared")]
    public class OrderSharedModule : IModule
    {
        public void RegisterTypes(IContainerRegistry containerRegistry)
        {
            // One OrderService instance is shared by everything that resolves IOrderService from
            // this container.
            containerRegistry.RegisterSingleton<IOrderService, OrderService>();
            // The name key lets this settings page sit beside other IOptionsPage registrations.
            containerRegistry.Register<Core.Configuration.IOptionsPage, Settings.OrderSettingsPage>("OrderSettingsPage");
            containerRegistry.Register<IOrderListControl, OrderListPage>("OrderListPage");
        }

        public void OnInitialized(IContainerProvider containerProvider)
        {
            var registrar = containerProvider.Resolve<IRegistrar>();
            // String resources are added before the registrations below, whose LabelId values are
            // resource keys.
            registrar.RegisterStringResources(Resources.ResourceManager);

            // The chain registers the management view, then a command that shows it, then a menu
            // entry placed by OrderIndex 250.
            registrar.RegisterView(new ViewConfiguration { Id = "jalbeno.order.forms.OrderManagementView", ImplementingType = "Jalbeno.Order.Forms.OrderManagementView, TS_Order.Forms" })
                    .WithCommand(new ShowViewCommandConfiguration { Id = "jalbeno.order.ShowOrderManagementView" })
                    .AsAction(new ManagementChildActionConfiguration { Id = "mainmenu.management.ShowOrderManagementView", LabelId = "mainmenu_management_ShowOrderManagementView", IconId = "Order", OrderIndex = 250 });

            // The "+" in the generator type name marks a type nested inside OrderDetailView; this
            // view gets a show command but no menu entry.
            registrar.RegisterView(new ViewConfiguration { Id = "jalbeno.order.OrderDetailView", ViewNameGeneratorType = "Jalbeno.Order.Forms.OrderDetailView+ViewNameGenerator, TS_Order.Forms", ImplementingType = "Jalbeno.Order.Forms.OrderDetailView, TS_Order.Forms" })
                    .WithCommand(new ShowViewCommandConfiguration { Id = "jalbeno.order.ShowOrderDatailView" });

            // The command type is given as "type name, assembly name" text.
            registrar.RegisterCommand(new CommandConfiguration { Id = "jalbeno.order.AddOrderCommand", ImplementingTypeName = "Jalbeno.Order.Forms.Commands.AddOrderCommand, TS_Order.Forms" });
        }
    }
}
