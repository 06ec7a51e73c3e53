/*
 * Wires the orchestra product into the application. RegisterTypes maps the settings page, person
 * tabs, artistic reports, rapport print, tour and production pages, and the instrument service and
 * its detail pages, mostly under string keys. OnInitialized resolves IRegistrar, adds string
 * resources, and registers the persons-report and rapport previews with their actions. It then
 * registers the instrument management view with a management menu entry and the paged instrument
 * detail view with only a show command.
 */
#region

using System.Collections.Generic;
using Jalbeno.Collective.CastOverviewReport;
using Jalbeno.Collective.Forms.CalculateForecastReport;
using Jalbeno.Collective.Forms.CastCreditsReport;
using Jalbeno.Collective.Forms.DepartmentTimePlan;
using Jalbeno.Collective.Forms.Forms;
using Jalbeno.Collective.Forms.Insurances;
using Jalbeno.Collective.Forms.Instruments;
using Jalbeno.Collective.Forms.Management;
using Jalbeno.Collective.Forms.ServiceCalculationReport;
using Jalbeno.Collective.Forms.Tours;
using Jalbeno.Collective.Instruments;
using Jalbeno.Core;
using Jalbeno.Core.Actions;
using Jalbeno.Core.ActionConfigurations;
using Jalbeno.Core.Commands;
using Jalbeno.Core.Configuration;
using Jalbeno.Core.Forms.Interfaces;
using Jalbeno.Core.Forms.Views;
using Jalbeno.Core.Forms;
using Jalbeno.Core.Forms.Warnings;
using Jalbeno.Core.Interfaces;
using Jalbeno.DataClasses;
using Jalbeno.DataClasses.Plan;
using Jalbeno.DataClasses.Security;
using Jalbeno.Dispo.Cast;
using Jalbeno.Dispo.Forms;
using Jalbeno.Dispo.Forms.Cast.ActivityCastPlan.SettingPages;
using Jalbeno.Dispo.Forms.Cast.WorkloadReport;
using Jalbeno.Framework.Composite.Ioc;
using Jalbeno.Framework.Composite.Modularity;
using Jalbeno.Perso.Forms.EinsatzPlan;
using Jalbeno.Perso.Forms.Print;

#endregion

namespace Jalbeno.Collective.Forms
{
    [JalbenoProduct(JalbenoProduct.Orchestra)]
    [ModuleDependency("Contact.Shared")]
    [Module(ModuleName = "Orchestra")]
    public class OrchesterModule : IModule
    {
        #region IModule Members

        public void RegisterTypes(IContainerRegistry containerRegistry)
        {
            // Keys are either fixed strings or an implementing type's full name. Within each
            // interface every key here is distinct, so several implementations of one interface
            // sit side by side.
            containerRegistry.Register<IOptionsPage, OrchestraSettingsPage>("OrchestraSettings");
            // ctrlPersonResources shows a person's instruments; its constructor needs
            // ICommandService and IInstrumentService, the latter registered below as a singleton.
            containerRegistry.Register<IPersonTabControl, ctrlPersonResources>(typeof(ctrlPersonResources).FullName);
            containerRegistry.Register<IPersonTabControl, ctrlInsuranceGrid>(typeof(ctrlInsuranceGrid).FullName);
            // First of four ITSDocumentArtisticReport registrations in this method, each under its
            // own key.
            containerRegistry.Register<ITSDocumentArtisticReport, ServiceForcastByWeekReport>(
                "ServiceCalculationRaport");
            containerRegistry.Register<IEnsembleCastViewSettings, OrchestraCastViewSettings>(
                "OrchestraCastSettings");
            containerRegistry.Register<IDailyDepartmentView, DailyBonusView>(typeof(DailyBonusView).FullName);
            containerRegistry.Register<ITSDocumentArtisticReport, ServiceForcastByProductionReport>(
                "CalculateForcastReport");
            containerRegistry.Register<ITSDocumentArtisticReport, CastCreditsReport.CastCreditsReport>(
                "CastCreditsReport");
            containerRegistry.Register<ITSDocumentArtisticReport, WorkloadReport>(
                "WorkloadReport");

            // Same "RapportPrint" key as in the choir module; the rapport view in OnInitialized
            // selects this class by its assembly-qualified name.
            containerRegistry.Register<ITSPersoDocumentReport, RapportPrint>("RapportPrint");

            containerRegistry.Register<ITourDetailsPage, TourInventoryPage>("TourInventoryPage");

            containerRegistry.Register<IProductionPage, DepartmentInfoProductionPage>(typeof(DepartmentInfoProductionPage).FullName);
            // As a singleton, every resolution of IInstrumentService gets the same
            // InstrumentService instance, including the one passed to ctrlPersonResources'
            // constructor.
            containerRegistry.RegisterSingleton<IInstrumentService, InstrumentService>();
            containerRegistry.Register<IInstrumentDetailViewPage, GeneralInstrumentDetailsPage>("GeneralInstrumentDetailsPage");
            containerRegistry.Register<IInstrumentDetailViewPage, InstrumentAttachmentsPage>("InstrumentAttachmentsPage");

            // The print document and its settings page are both keyed by the enum member's name,
            // "ActivityDepartmentPlanLayout" via ToString, so a lookup with that layout name finds
            // the matching pair.
            containerRegistry.Register<IPrintActivityCast, PrintActivityDepartmentCastDocument>(
                ts_DataPlanLayout.PlanLayoutType.ActivityDepartmentPlanLayout.ToString());
            containerRegistry.Register<IPrintActivityCastSettings, CastOverviewReportSettingsPage>(
                ts_DataPlanLayout.PlanLayoutType.ActivityDepartmentPlanLayout.ToString());
        }


        /// <summary>
        /// The instrument views at the end are referenced by strings of the form full type name,
        /// comma, assembly name, built at run time from typeof. These have the same shape as the
        /// hard-coded ReportType strings. The detail view gets a controller type and a show command
        /// but no menu action.
        /// </summary>
        public void OnInitialized(IContainerProvider containerProvider)
        {

            var registrar = containerProvider.Resolve<IRegistrar>();
            // Registers this assembly's resource strings with the registrar before any views or
            // actions.
            registrar.RegisterStringResources(Properties.Resources.ResourceManager);

            // personsreport view (output)
            var actionRegistrar = registrar.RegisterView(new TsDocumentPreviewViewConfiguration
            {
                ReportType = "Jalbeno.Core.Forms.Plan.PersonsReport, TS_Core.Forms",
                Id = "jalbeno.output.personsreportsview"
            }).WithCommand(new ShowViewCommandConfiguration
            {
                Id = "jalbeno.output.showpersonsreportsview"
            });

            // Output menu entry 510, attached to the persons-report show command returned by
            // WithCommand.
            actionRegistrar.AsAction(new OutputChildActionConfiguration
            {
                Id = "mainmenu.output.showpersonsreportsview",
                LabelId = "jalbeno_output_showpersonsreportsview",
                OrderIndex = 510
            });

            // Same rapport preview setup as the choir module: DepartmentBasedReport as report
            // type, with the disposition modules flag and RapportPrint's name passed in the
            // property bag.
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

            // Two actions chained on the one command: a main toolbar button at order 200 and an
            // output menu entry at 311, with the same label id and "rapport" icon.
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


            // Instrument Management
            registrar.RegisterView(new ViewConfiguration
            {
                Id = "jalbeno.management.instrumentmanagementview",
                ImplementingType = typeof(InstrumentManagementView).FullName + ", " + typeof(InstrumentManagementView).Assembly.GetName().Name,
            }).WithCommand(new ShowViewCommandConfiguration
            {
                Id = "jalbeno.management.showinstrumentmanagementview"
            }).AsAction(new ManagementChildActionConfiguration
            {
                Id = "mainmenu.management.showinstrumentmanagementview",
                OrderIndex = 400,
                LabelId = "mainmenu_management_showinstrumentmanagementview"
            });

            // Instrument DetailView
            registrar.RegisterView(new PagedViewConfiguration
                {
                    Id = "jalbeno.management.instrumentdetailsview",
                    ControllerType = typeof(InstrumentDetailViewController).FullName + ", " + typeof(InstrumentDetailViewController).Assembly.GetName().Name,
                })
                .WithCommand(new ShowViewCommandConfiguration
                {
                    Id = "jalbeno.management.showinstrumentdetailsview"
                });
        }

        #endregion
    }
}
