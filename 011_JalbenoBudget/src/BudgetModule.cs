/*
 * Wires the budget features into the dispo product. Two report classes are registered in the
 * container under their full type names. On initialization the module loads its string resources
 * and builds menu and toolbar entries. An output submenu groups two entries that run the same
 * show-report command and differ only in the reporttype parameter, which names one of the report
 * classes by type and assembly. A toolbar separator, a list view, its show-view command and a
 * dispo menu entry follow, chained through the registrars each call returns.
 */
using System.Collections.Generic;
using Jalbeno.Budget.Forms;
using Jalbeno.Core;
using Jalbeno.Core.ActionConfigurations;
using Jalbeno.Core.Actions;
using Jalbeno.Core.Commands;
using Jalbeno.Core.Forms;
using Jalbeno.DataClasses.Security;
using Jalbeno.Framework.Annotations;
using Jalbeno.Framework.Composite.Ioc;
using Jalbeno.Framework.Composite.Modularity;
using Jalbeno.Order;
using Jalbeno.Order.Forms;

namespace Jalbeno.Budget
{
    [JalbenoProduct(JalbenoProduct.Dispo)]
    public class BudgetModule : IModule
    {
        public void RegisterTypes(IContainerRegistry containerRegistry)
        {
            // Both reports are registered against the same interface, so the full type name is the
            // registration key that tells them apart.
            containerRegistry.Register<ITSDocumentArtisticReport, PerformanceBudgetRapport.PerformanceBudgetRapport>(typeof(PerformanceBudgetRapport.PerformanceBudgetRapport).FullName);
            containerRegistry.Register<ITSDocumentArtisticReport, PrintContract>(typeof(PrintContract).FullName);
        }

        public void OnInitialized(IContainerProvider containerProvider)
        {
            // Ermittlung der einzelnen Module-Registries
            var moduleRegistry = containerProvider.Resolve<IRegistrar>();

            // Registrieren der benötigten Ressourcen
            moduleRegistry.RegisterStringResources(Properties.Resources.ResourceManager);

            // Output Config
            moduleRegistry.RegisterAction(new OutputActionConfiguration());

            // The two report actions below use this id as their ParentId, so renaming it means
            // changing both of them as well.
            moduleRegistry.RegisterAction(new OutputChildActionConfiguration
            {
                Id = "mainmenu.output.budget",
                OrderIndex = 700,
                LabelId = "mainmenu_output_budget",
            });

            // The reporttype value names PrintContract in assembly TS_Budget, the same class
            // registered by full name in RegisterTypes.
            moduleRegistry.RegisterAction(new ActionConfiguration
            {
                Id = "mainmenu.output.budget.printdispocontracts",
                LabelId = "mainmenu_output_budget_printdispocontracts_Caption",
                OrderIndex = 20,
                CommandId = "jalbeno.dispo.showartisticreport",
                ParentId = "mainmenu.output.budget",
                CommandParameters = new Dictionary <string, string>
                {
                    { "reporttype", "Jalbeno.Budget.PrintContract, TS_Budget" }
                }
            });

            // Registration von Dispo-Commando-Views
            moduleRegistry.RegisterAction(new DispoChildActionConfiguration
            {
                Id = "maintoolbar.core.separator.budget",
                OrderIndex = 611,
                Style = ActionStyle.Separator
            });
            // ImplementingType is resolved by name from the DrateZa assembly, so it must match the
            // form's namespace and class exactly.
            var viewRegistrar = moduleRegistry.RegisterView(new ViewConfiguration
            {
                Id = "jalbeno.budget.list",
                ImplementingType = "Jalbeno.Budget.Forms.frmBudgetPerformances, DrateZa",                
            });
            IActionRegistrar actionRegistrar = viewRegistrar.WithCommand(
                new ShowViewCommandConfiguration
                {
                    Id = "jalbeno.budget.listview"

                });

            // The separator has OrderIndex 611 and this entry has 612, so the numbers place the
            // separator directly before the list entry.
            actionRegistrar.AsAction(new DispoChildActionConfiguration
            {
                Id = "mainmenu.budget.list",
                LabelId = "mainmenu_budget_performancelist",
                OrderIndex = 612
            });

            // This entry opens the performance budget report registered in RegisterTypes. Its
            // OrderIndex of 99 places it after the contract print entry, which has 20, under the
            // same parent.
            moduleRegistry.RegisterAction(new ActionConfiguration
            {
                Id = "mainmenu.output.budget.showbudgetcostincomeview",
                LabelId = "mainmenu_output_budget_showbudgetcostincomeview",
                OrderIndex = 99,
                CommandId = "jalbeno.dispo.showartisticreport",
                ParentId = "mainmenu.output.budget",
                CommandParameters = new Dictionary<string, string>
                {
                    { "reporttype", "Jalbeno.Budget.PerformanceBudgetRapport.PerformanceBudgetRapport, TS_Budget" }
                }
            });
        }
    }
}
