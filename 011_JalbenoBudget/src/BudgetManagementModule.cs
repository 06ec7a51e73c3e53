/*
 * Registers the budget management screen when the module starts. After loading string resources,
 * it adds the output action configuration and registers a view under an id that names a form type.
 * It then attaches a show-view command to that view and exposes the command as a child entry of
 * the management menu. Each step uses the registrar returned by the previous one, which keeps the
 * view, command and menu entry linked in that order.
 */
using Jalbeno.Core;
using Jalbeno.Core.ActionConfigurations;
using Jalbeno.Core.Actions;
using Jalbeno.Core.Commands;
using Jalbeno.Core.Forms;
using Jalbeno.DataClasses.Security;
using Jalbeno.Framework.Annotations;
using Jalbeno.Framework.Composite.Ioc;
using Jalbeno.Framework.Composite.Modularity;

namespace Jalbeno.Budget
{
    [JalbenoProduct(JalbenoProduct.Framework)]
    [JalbenoProduct(JalbenoProduct.Analytics)]
    [ModuleDependency("DispositionModule")]
    [UsedImplicitly]
    public class BudgetManagementModule : IModule
    {
        /// <summary>
        /// Nothing is registered in the container here; all setup happens in OnInitialized.
        /// </summary>
        public void RegisterTypes(IContainerRegistry containerRegistry)
        {
        }

        public void OnInitialized(IContainerProvider containerProvider)
        {
            // Ermittlung der einzelnen Module-Registries
            var moduleRegistry = containerProvider.Resolve<IRegistrar>();

            // Registrieren der benötigten Ressourcen
           moduleRegistry.RegisterStringResources(Properties.Resources.ResourceManager);

            moduleRegistry.RegisterAction(new OutputActionConfiguration());
            IViewRegistrar registerView = moduleRegistry.RegisterView(new ViewConfiguration
            {
                Id = "jalbeno.Budget.BudgetManagementView",
                ImplementingType = "Jalbeno.Budget.Forms.BudgetManagementView, DrateZa"
            });
            IActionRegistrar actionRegistrar =
                registerView.WithCommand(new ShowViewCommandConfiguration
                {
                    Id = "jalbeno.Budget.ShowBudgetManagementView"
                });
            // OrderIndex 225 positions this entry among the management menu's children, and the
            // label id repeats the menu id with dots turned into underscores.
            actionRegistrar.AsAction(new ManagementChildActionConfiguration
            {
                Id = "mainmenu.management.ShowBudgetManagementView",
                LabelId = "mainmenu_management_ShowBudgetManagementView",
                OrderIndex = 225
            });
        }
    }
}
