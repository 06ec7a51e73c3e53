/*
 * Wires the ballet product into the application. RegisterTypes maps settings, view and page
 * interfaces to implementations under string keys. OnInitialized resolves IRegistrar and adds
 * string resources, menu actions and a persons-report preview view. The view is registered as a
 * chain of view, then show command, then menu action, so the menu entry is bound to that view's
 * command.
 */
#region

using Jalbeno.Collective.Forms.CastCreditsReport;
using Jalbeno.Collective.Forms.DepartmentTimePlan;
using Jalbeno.Collective.Forms.Forms;
using Jalbeno.Core;
using Jalbeno.Core.Actions;
using Jalbeno.Core.ActionConfigurations;
using Jalbeno.Core.Commands;
using Jalbeno.Core.Forms.Views;
using Jalbeno.Core.Forms;
using Jalbeno.Core.Interfaces;
using Jalbeno.DataClasses;
using Jalbeno.DataClasses.Security;
using Jalbeno.Framework.Composite.Ioc;
using Jalbeno.Framework.Composite.Modularity;
using Jalbeno.Perso.Forms.EinsatzPlan;
using Jalbeno.Collective.Forms.Instruments;

#endregion

namespace Jalbeno.Collective.Forms
{
    [JalbenoProduct(JalbenoProduct.Ballett)]
    [ModuleDependency("Contact.Shared")]
    [Module(ModuleName = "Ballett")]
    public class BallettModule : IModule
    {
        #region IModule Members

        public void RegisterTypes(IContainerRegistry containerRegistry)
        {

            // The key separates the ballet settings from the other IEnsembleCastViewSettings
            // implementations registered under the same interface, such as the choir's
            // "ChorCastSettings".
            containerRegistry.Register<IEnsembleCastViewSettings, BallettCastViewSettings>("BallettCastSettings");
            // The key is the implementing type's full name, the same key the choir and orchestra
            // modules use for this view.
            containerRegistry.Register<IDailyDepartmentView, DailyBonusView>(typeof(DailyBonusView).FullName);

            // no production information for ballett only dates/days with weekly bonus
            containerRegistry.Register<IProductionPage, DepartmentInfoProductionPage>(typeof(DepartmentInfoProductionPage).FullName);


        }


        public void OnInitialized(IContainerProvider containerProvider)
        {
            var registrar = containerProvider.Resolve<IRegistrar>();
            registrar.RegisterStringResources(Properties.Resources.ResourceManager);
            registrar.RegisterAction(new DispoActionConfiguration());
            registrar.RegisterAction(new OutputActionConfiguration());
            registrar.RegisterAction(new ManagementActionConfiguration());
            // A menu-style entry with its own id; OrderIndex 509 fixes its position among the
            // registered actions.
            registrar.RegisterAction(new DispoChildActionConfiguration()
            {
                Id = "mainmenu.chor.ballett",
                OrderIndex = 509,
                Style = ActionStyle.Menu
            });

            // personsreport view (output)
            var actionRegistrar = registrar.RegisterView(new TsDocumentPreviewViewConfiguration()
            {
                ReportType = "Jalbeno.Core.Forms.Plan.PersonsReport, TS_Core.Forms",
                Id = "jalbeno.output.personsreportsview"
            }).WithCommand(new ShowViewCommandConfiguration
            {
                Id = "jalbeno.output.showpersonsreportsview"
            });

            // The action is attached to the object returned by WithCommand, which binds output
            // menu entry 510 to the show-persons-report command.
            actionRegistrar.AsAction(new OutputChildActionConfiguration
            {
                Id = "mainmenu.output.showpersonsreportsview",
                LabelId = "jalbeno_output_showpersonsreportsview",
                OrderIndex = 510
            });



        }

        #endregion
    }
}
