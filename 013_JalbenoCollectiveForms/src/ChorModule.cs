/*
 * Wires the choir product into the application. RegisterTypes maps cast view settings, the daily
 * bonus view, the RapportPrint report and the department-info production page to their interfaces.
 * OnInitialized resolves IRegistrar to add the dispo, output and management actions and two
 * preview views. The rapport preview gets a toolbar button and an output menu entry, both bound to
 * the same show command.
 */
#region

using System.Collections.Generic;
using Jalbeno.Collective.Forms.CastCreditsReport;
using Jalbeno.Collective.Forms.DepartmentTimePlan;
using Jalbeno.Collective.Forms.Forms;
using Jalbeno.Core;
using Jalbeno.Core.Actions;
using Jalbeno.Core.ActionConfigurations;
using Jalbeno.Core.Commands;
using Jalbeno.Core.Forms.Interfaces;
using Jalbeno.Core.Forms.Views;
using Jalbeno.Core.Forms;
using Jalbeno.Core.Interfaces;
using Jalbeno.DataClasses;
using Jalbeno.DataClasses.Security;
using Jalbeno.Framework.Composite.Ioc;
using Jalbeno.Framework.Composite.Modularity;
using Jalbeno.Perso.Forms.EinsatzPlan;
using Jalbeno.Perso.Forms.Print;

#endregion

namespace Jalbeno.Collective.Forms
{
    [JalbenoProduct(JalbenoProduct.Chor)]
    [ModuleDependency("Contact.Shared")]
    [Module(ModuleName = "Chor")]
    public class ChorModule : IModule
    {
        #region IModule Members

        public void RegisterTypes(IContainerRegistry containerRegistry)
        {
            // Same interface as the ballet and disposition settings, told apart by the key
            // "ChorCastSettings".
            containerRegistry.Register<IEnsembleCastViewSettings, ChorCastViewSettings>("ChorCastSettings");
            containerRegistry.Register<IDailyDepartmentView, DailyBonusView>(typeof(DailyBonusView).FullName);
            // Registered under the key "RapportPrint"; the rapport view below names this same
            // class in its selectedReport entry.
            containerRegistry.Register<ITSPersoDocumentReport, RapportPrint>("RapportPrint");

            // no production information for chor, only dates/days with weekly bonus
            containerRegistry.Register<IProductionPage, DepartmentInfoProductionPage>(typeof(DepartmentInfoProductionPage).FullName);

        }


        public void OnInitialized(IContainerProvider containerProvider)
        {
            var registrar = containerProvider.Resolve<IRegistrar>();

            registrar.RegisterAction(new DispoActionConfiguration());
            registrar.RegisterAction(new OutputActionConfiguration());
            registrar.RegisterAction(new ManagementActionConfiguration());

            // personsreport view (output)
            var actionRegistrar = registrar.RegisterView(new TsDocumentPreviewViewConfiguration
            {
                ReportType = "Jalbeno.Core.Forms.Plan.PersonsReport, TS_Core.Forms",
                Id = "jalbeno.output.personsreportsview"
            }).WithCommand(new ShowViewCommandConfiguration
            {
                Id = "jalbeno.output.showpersonsreportsview"
            });

            // Entry 510 in the output menu, bound to the persons-report command registered just
            // above.
            actionRegistrar.AsAction(new OutputChildActionConfiguration
            {
                Id = "mainmenu.output.showpersonsreportsview",
                LabelId = "jalbeno_output_showpersonsreportsview",
                OrderIndex = 510
            });

            // The preview gets DepartmentBasedReport as its report type. The property bag adds two
            // entries: the disposition modules flag under "module" and RapportPrint's
            // assembly-qualified name under "selectedReport".
            var rapportRegisterview = registrar.RegisterView(new TsDocumentPreviewViewConfiguration
            {
                ReportType = "Jalbeno.Perso.Forms.EinsatzPlan.DepartmentBasedReport, TS_Perso.Forms",
                Id = "jalbeno.perso.rapportview",
                PropertyBag = new Dictionary<string, object>
                {
                    {"module", Module.DispositionModulesFlag },
                    {"selectedReport",  "Jalbeno.Perso.Forms.Print.RapportPrint, TS_Perso.Forms" }
                }

            }).WithCommand(new ShowViewCommandConfiguration
            {
                Id = "jalbeno.perso.showrapportview"

            });

            // AsAction can be chained, so one command gets both a toolbar button at order 200 and
            // an output menu entry at 311. Both share the label id and the "rapport" icon.
            rapportRegisterview.AsAction(new MainToolbarActionConfiguration
            {
                Id = "maintoolbar.perso.showrapportview",
                LabelId = "mainmenu_output_showrapportview",
                IconId = "rapport",
                OrderIndex = 200
            }
            ).AsAction(new OutputChildActionConfiguration
            {
                Id = "mainmenu.output.showrapportview",
                OrderIndex = 311,
                LabelId = "mainmenu_output_showrapportview",
                IconId = "rapport"
            });
        }

        #endregion
    }
}
