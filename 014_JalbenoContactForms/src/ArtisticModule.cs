/*
 * Registers the types that the artistic and dispo features plug in, then sets up their commands,
 * views and menu or toolbar actions once the container exists. The product attributes tie this one
 * module to five products. RegisterTypes binds implementations to shared interfaces, mostly under
 * distinct names, so several implementations of one interface can be kept side by side and
 * resolved by key. OnInitialized then resolves the registrar and uses string ids and type names to
 * connect each view to a show command and to the actions that open it.
 */
using Jalbeno.Chor.Forms;
using Jalbeno.Contact.Forms.Filter;
using Jalbeno.Contract.Warnings;
using Jalbeno.Core;
using Jalbeno.Core.Actions;
using Jalbeno.Core.ActionConfigurations;
using Jalbeno.Core.Commands;
using Jalbeno.Core.Configuration;
using Jalbeno.Core.Dashboard;
using Jalbeno.Core.Forms;
using Jalbeno.Core.Forms.Dashboard;
using Jalbeno.Core.Forms.Management.Options.Pages;
using Jalbeno.Core.Forms.Reminder;
using Jalbeno.Core.Forms.Views;
using Jalbeno.Core.Forms.Warnings;
using Jalbeno.Core.Interfaces;
using Jalbeno.Core.PlanGenerator;
using Jalbeno.Core.Reminder;
using Jalbeno.DataClasses.Plan;
using Jalbeno.DataClasses.Security;
using Jalbeno.DataClasses.Warnings;
using Jalbeno.DataClasses.Warnings.WarningTypes;
using Jalbeno.Dispo.Cast;
using Jalbeno.Dispo.Forms.Cast;
using Jalbeno.Dispo.Forms.Cast.ActivityCastPlan.Pages;
using Jalbeno.Dispo.Forms.Dashboard;
using Jalbeno.Dispo.Forms.Payment;
using Jalbeno.Dispo.Forms.Productions;
using Jalbeno.Dispo.Forms.Services;
using Jalbeno.Dispo.Productions;
using Jalbeno.Framework.Composite.Ioc;
using Jalbeno.Framework.Composite.Modularity;

namespace Jalbeno.Contact.Forms
{
    [JalbenoProduct(JalbenoProduct.Dispo)]
    [JalbenoProduct(JalbenoProduct.Chor)]
    [JalbenoProduct(JalbenoProduct.Artistic)]
    [JalbenoProduct(JalbenoProduct.Ton)]
    [JalbenoProduct(JalbenoProduct.Rigi)]
    [Module(ModuleName = nameof(ArtisticModule))]
    public class ArtisticModule : IModule
    {
        /// <summary>
        /// Keys come in several forms: nameof for a short type name, typeof(...).FullName for the
        /// namespace-qualified name, and plain literals such as "RoleBonuses". Code that resolves a
        /// named registration must use exactly the same form.
        /// </summary>
        public void RegisterTypes(IContainerRegistry containerRegistry)
        {
            // Five warning types are registered against IWarningType as singletons, each under its
            // own key, so every named warning type has one shared instance.
            containerRegistry.RegisterSingleton<IWarningType, CastInvalidContractWarningType>(
                nameof(CastInvalidContractWarningType));
            containerRegistry.RegisterSingleton<IWarningType, CastInvalidOffsetWarningType>(
                nameof(CastInvalidOffsetWarningType));
            containerRegistry.RegisterSingleton<IWarningType, CastInProduction0>(nameof(CastInProduction0));
            containerRegistry.RegisterSingleton<IWarningType, CastWithNotBestMatchingContract>(
                typeof(CastWithNotBestMatchingContract).FullName);
            containerRegistry.RegisterSingleton<IWarningType, RoleCastInWrongActivity>(nameof(RoleCastInWrongActivity));
            // RoleBonuses and RoleCastView below are both role pages under
            // IRoleExtendingInformationPage, told apart only by their keys.
            containerRegistry.Register<IRoleExtendingInformationPage, ctrlRoleBonus>("RoleBonuses");
            containerRegistry.Register<ITSDocumentArtisticReport, CollectiveDutyReport>(
                typeof(CollectiveDutyReport).FullName);
            containerRegistry.Register<IDashboardViewProvider, AbsencesDashboardViewProvider>(
                "AbsenceDashboardViewProvider");
            containerRegistry.Register<IDashboardViewProvider, WarningsDashboardViewProvider>(
                nameof(WarningsDashboardViewProvider));
            containerRegistry.Register<IOptionsPage, MiscSystemSettingsOptionsPage>(nameof(MiscSystemSettingsOptionsPage));
            // The print document and its settings page use the same key, the ActivityCast layout
            // type name, so both can be found from one plan layout type.
            containerRegistry.Register<IPrintActivityCast, PrintActivityCastDocument>(
                ts_DataPlanLayout.PlanLayoutType.ActivityCast.ToString());
            containerRegistry.Register<IPrintActivityCastSettings, DispoActivityCastSettingsPage>(
                ts_DataPlanLayout.PlanLayoutType.ActivityCast.ToString());
            containerRegistry.Register<IPersonsFilterControl, ArtisticFilterControl>(nameof(ArtisticFilterControl));
            containerRegistry.Register<ICreateCashCommand, CreateMultipleDispoCashCommand>(nameof(CreateMultipleDispoCashCommand));
            containerRegistry.Register<IReminderObjectHandler, ProductionReminderHandler>(
                nameof(ProductionReminderHandler));
            containerRegistry.Register<IActivityPage, ActivityCastPage>(typeof(ActivityCastPage).FullName);
            containerRegistry.Register<IRoleExtendingInformationPage, RoleCastView>(nameof(RoleCastView));
            containerRegistry.Register<IActivityControl, ActivityCastControl>(typeof(ActivityCastControl).FullName);
            // Unnamed singleton registrations like this one give one default implementation per
            // interface, not one of several keyed entries.
            containerRegistry.RegisterSingleton<IProductionManager, ProductionManager>();
            // Two person appointment detail views share an interface and are keyed by their full
            // type names, for example Jalbeno.Kontakt.Forms.Controls.ctrl_Absent.
            containerRegistry.Register<IPersonAppointmentDetailView, Kontakt.Forms.Controls.ctrl_Absent>(
                typeof(Kontakt.Forms.Controls.ctrl_Absent).FullName);
            containerRegistry.Register<IPersonAppointmentDetailView, Kontakt.Forms.Controls.ctrl_PersonCast>(
                typeof(Kontakt.Forms.Controls.ctrl_PersonCast).FullName);
            containerRegistry.RegisterSingleton<IPersStatusViewService, Services.PersStatusViewService>();
            containerRegistry.RegisterSingleton<IPersStateService, Contact.Services.PersStateService>();
            containerRegistry.RegisterSingleton<IActivityBasedPlanGeneratorService, ActivityBasedPlanGeneratorService>();
            containerRegistry.RegisterSingleton<ICastViewService, CastViewService>();
            containerRegistry.Register<IReminderObjectHandler, CastReminderHandler>(nameof(CastReminderHandler));
            // The production pages are registered in a loop through the non-generic Register
            // overload, each keyed by its full type name, so adding a page only means adding its
            // type to this array.
            var productionPageTypes = new[]
            {
                typeof(BasicProductionPage),
                typeof(CastProductionPage),
                typeof(CheckListProductionPage)
            };
            foreach (var productionPageType in productionPageTypes)
            {
                containerRegistry.Register(typeof(IProductionPage), productionPageType, productionPageType.FullName);
            }
        }

        /// <summary>
        /// Runs after type registration, once the container can resolve IRegistrar.
        /// </summary>
        public void OnInitialized(IContainerProvider containerProvider)
        {
            var registrar = containerProvider.Resolve<IRegistrar>();
            // Registers this assembly's string resources, where label ids such as
            // mainmenu_output_showartisticreportview are looked up.
            registrar.RegisterStringResources(Properties.Resources.ResourceManager);
            // The command is named by an assembly-qualified type string, so its type is found by
            // name from the TS_Chor assembly and this project needs no compile-time reference to
            // it.
            registrar.RegisterCommand(
                new CommandConfiguration
                {
                    Id = "Jalbeno.Chor.ShowCastReplacementsDialogCommand",
                    ImplementingTypeName = "Jalbeno.Chor.Forms.ShowCastReplacementsDialogCommand, TS_Chor"
                });
            // Each chain registers a view, adds a show command for it and then one or more actions
            // that run that command; OrderIndex places an action among its menu or toolbar
            // siblings.
            registrar
                .RegisterView(
                    new TsDocumentPreviewViewConfiguration
                    {
                        Id = "jalbeno.dispo.artisticreport",
                        ReportType = "Jalbeno.Core.Forms.TSDocumentArtisticReportSelection, Jalbeno.Core"
                    })
                .WithCommand(new ShowViewCommandConfiguration {Id = "jalbeno.dispo.showartisticreport"})
                .AsAction(
                    new OutputChildActionConfiguration
                    {
                        Id = "mainmenu.output.showartisticreportview",
                        LabelId = "mainmenu_output_showartisticreportview",
                        OrderIndex = 110
                    });
            // The productions view is reachable from the management menu at OrderIndex 100 and
            // from the main toolbar at 300, and both actions use the same label.
            registrar.RegisterView(
                    new ViewConfiguration
                    {
                        Id = "jalbeno.dispo.productionsview",
                        ImplementingType = "Jalbeno.Dispo.Forms.Productions.frmProductions, TS_Dispo.Forms",
                        SingleInstance = true
                    })
                .WithCommand(new ShowViewCommandConfiguration {Id = "jalbeno.dispo.showproductionsview"})
                .AsAction(
                    new ManagementChildActionConfiguration
                    {
                        Id = "mainmenu.management.showproductionsview",
                        IconId = nameof(Icons.Production),
                        LabelId = "mainmenu_management_showproductionsview",
                        OrderIndex = 100
                    })
                .AsAction(
                    new MainToolbarActionConfiguration
                    {
                        Id = "maintoolbar.dispo.showproductionsview",
                        LabelId = "mainmenu_management_showproductionsview",
                        IconId = nameof(Icons.Production),
                        OrderIndex = 300
                    });
            // This management entry also has OrderIndex 100, the same value as the productions
            // entry above.
            registrar.RegisterView(
                    new ViewConfiguration
                    {
                        Id = "jalbeno.dispo.departmentbasedinformationview",
                        ImplementingType =
                            "Jalbeno.Dispo.Forms.Productions.DepartmentBasedInformationPage, TS_Dispo.Forms",
                        SingleInstance = true
                    })
                .WithCommand(new ShowViewCommandConfiguration {Id = "jalbeno.dispo.showdepartmentbasedinformationview"})
                .AsAction(
                    new ManagementChildActionConfiguration
                    {
                        Id = "mainmenu.management.showdepartmentbasedinformationview",
                        LabelId = "mainmenu_management_showdepartmentbasedinformationview",
                        OrderIndex = 100
                    });
            // This view is not marked SingleInstance, unlike the productions and department views
            // above.
            registrar.RegisterView(
                    new ViewConfiguration
                    {
                        Id = "jalbeno.artisitc.artisitccastview",
                        ImplementingType = "Jalbeno.Collective.Forms.DepartmentTimePlan.frmMABesetzung, TS_Collective.Forms"
                    })
                .WithCommand(new ShowViewCommandConfiguration {Id = "jalbeno.artisitc.showartisitccastview"})
                .AsAction(
                    new MainToolbarActionConfiguration
                    {
                        Id = "maintoolbar.chor.showartisitccastview",
                        LabelId = "maintoolbar_chor_showartisitccastview",
                        IconId = nameof(Icons.ScheduleWith3Person),
                        OrderIndex = 125
                    })
                .AsAction(
                    new DispoChildActionConfiguration
                    {
                        Id = "mainmenu.dispo.showartisitccastview",
                        LabelId = "mainmenu_dispo_showartisitccastview",
                        OrderIndex = 510,
                        IconId = nameof(Icons.ScheduleWith3Person)
                    });
            // Registered without a command or action, so this view can only be opened through its
            // id.
            registrar.RegisterView(
                new ViewConfiguration
                {
                    Id = "Jalbeno.Artistic.EnsembleCastBonusPerActivityView",
                    ImplementingType = "Jalbeno.Chor.Forms.EnsembleCastBonusPerActivityView, TS_Chor"
                });
        }
    }
}
