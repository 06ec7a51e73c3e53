/*
 * Loads a large set of services and screens into the application in two steps. RegisterTypes fills
 * the dependency container with implementations. Most are keyed by name, so several
 * implementations of one interface can sit side by side and be picked by key: commands, formulas,
 * filter controls, templates, pages, groupings and color providers. OnInitialized then resolves
 * the registrar and declares string resources, a feature, three parent action configurations and a
 * series of views and commands. Each view is tied to a show command and often to menu or toolbar
 * actions. Views and commands name their classes by assembly-qualified strings rather than type
 * references, so those classes are found by name at run time.
 */
using Jalbeno.Core;
using Jalbeno.Core.Actions;
using Jalbeno.Core.ActionConfigurations;
using Jalbeno.Core.Commands;
using Jalbeno.Core.Configuration;
using Jalbeno.Core.Forms;
using Jalbeno.Core.Forms.Dashboard;
using Jalbeno.Core.Forms.Reminder;
using Jalbeno.Core.Interfaces;
using Jalbeno.Core.Reminder;
using Jalbeno.DataClasses;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.DataClasses.Interfaces;
using Jalbeno.DataClasses.Perso;
using Jalbeno.DataClasses.Perso.Report;
using Jalbeno.DataClasses.Perso.TimeAccountSettings;
using Jalbeno.DataClasses.Security;
using Jalbeno.Dispo;
using Jalbeno.Dispo.ActivityListTemplates;
using Jalbeno.Dispo.Activities;
using Jalbeno.Dispo.ActivityCalendarTemplates;
using Jalbeno.Dispo.ActivityRequests;
using Jalbeno.Dispo.Cast;
using Jalbeno.Dispo.DailyScheduleTemplates;
using Jalbeno.Dispo.Forms;
using Jalbeno.Dispo.Forms.Dashboard;
using Jalbeno.Dispo.Forms.Schedule;
using Jalbeno.Dispo.Forms.Services;
using Jalbeno.Dispo.Forms.Mailing;
using Jalbeno.Dispo.Forms.Activities;
using Jalbeno.Dispo.Forms.History;
using Jalbeno.Dispo.Forms.Payment;
using Jalbeno.Dispo.Forms.Productions;
using Jalbeno.Dispo.Forms.Productions.Roles;
using Jalbeno.Dispo.Forms.Stages;
using Jalbeno.Dispo.Forms.Tours;
using Jalbeno.Dispo.History;
using Jalbeno.Dispo.Plan;
using Jalbeno.Dispo.Plan.CastAndPersStatusPlan.Templates;
using Jalbeno.Dispo.Productions;
using Jalbeno.Disposition;
using Jalbeno.Framework.Annotations;
using Jalbeno.Framework.Composite.Ioc;
using Jalbeno.Framework.Composite.Modularity;
using Jalbeno.Framework.Composite.Regions;
using Jalbeno.Contact.Forms;
using Jalbeno.Contact.Forms.Features;
using Jalbeno.Contact.Forms.Pages;
using Jalbeno.Contact.Forms.Filter;
using Jalbeno.Kontakt.Contracts;
using Jalbeno.Kontakt.Forms.Controls;
using Jalbeno.Kontakt.Services;
using Jalbeno.Kontakt.Vertraege;
using Jalbeno.Perso;
using Jalbeno.Perso.Services;
using Jalbeno.Perso.FormulaInformation;
using Jalbeno.Perso.Rapport;
using Unity;
using Unity.Injection;
using ExportPlan = Jalbeno.Dispo.Forms.ExportPlan;

namespace Jalbeno.Contact.Forms
{
    /// <summary>
    /// Module that contributes scheduling, contract, staff, cast, reporting, template and settings
    /// services, plus the views, commands, menu entries and toolbar buttons built on them. The
    /// JalbenoProduct attributes list every product this module belongs to. UsedImplicitly marks
    /// that the class is found and created by the module loader, not by direct code.
    /// </summary>
    [JalbenoProduct(JalbenoProduct.Disposition)]
    [JalbenoProduct(JalbenoProduct.CoreModules)]
    [JalbenoProduct(JalbenoProduct.Contacter)]
    [JalbenoProduct(JalbenoProduct.Perso)]
    [JalbenoProduct(JalbenoProduct.Core)]
    [JalbenoProduct(JalbenoProduct.Kassa)]
    [UsedImplicitly]
    public class DispositionModule : IModule
    {
        /// <summary>
        /// The raw Unity container received at construction. It is used only in RegisterTypes, for
        /// the one registration that passes a Unity injection member; every other registration goes
        /// through the container registry argument.
        /// </summary>
        private readonly IUnityContainer m_unityContainer;

        /// <summary>
        /// Only stores the container; no type is registered until RegisterTypes runs.
        /// </summary>
        public DispositionModule(IUnityContainer unityContainer)
        {
            m_unityContainer = unityContainer;
        }

        /// <summary>
        /// Only registers and never resolves, so the order of these lines does not change what gets
        /// built. Register calls carry no singleton marking, while RegisterSingleton shares one
        /// instance per interface and key. Keys come in four forms: string literals,
        /// typeof(...).Name, nameof and typeof(...).FullName. A consumer resolving by name must use
        /// exactly the same string, so changing the key form of an entry changes how it is found.
        /// </summary>
        public void RegisterTypes(IContainerRegistry containerRegistry)
        {
            // The three cash-creation commands share ICreateCashCommand and are told apart only by
            // their name strings, each equal to its class name.
            containerRegistry.Register<ICreateCashCommand, CreateEmptyDepartmentCashCommand>("CreateEmptyDepartmentCashCommand");
            containerRegistry.Register<ICreateCashCommand, CreateMultipleDispoCashCommand>("CreateMultipleDispoCashCommand");
            containerRegistry.Register<ICreateCashCommand, CreateDispoCashCommand>("CreateDispoCashCommand");

            // An empty InjectionConstructor makes Unity build RapportManager through its
            // parameterless constructor rather than picking the constructor with the most
            // resolvable parameters. No lifetime manager is given, so each resolve creates a new
            // instance.
            m_unityContainer.RegisterType<IRapportManager, RapportManager>(new InjectionConstructor());
            // Unnamed, so this is the default mapping for IRapportService, just as the line above
            // is for IRapportManager.
            containerRegistry.Register<IRapportService, RapportService>();
            
            // typeof(...).Name yields the short class name without namespace, here
            // "DepartmentFilterControl". It gives the same string nameof would.
            containerRegistry.Register<IPersonsFilterControl, DepartmentFilterControl>(typeof(DepartmentFilterControl).Name);
            containerRegistry.Register<IPersonsFilterControl, QualificationFilterControl>(typeof(QualificationFilterControl).Name);
            
            // Formulas
            containerRegistry.Register<IFormulaInformation, DifficultyBonusFormulaInformation>("DifficultyBonusFormulaInformation");
            // Formula descriptions are keyed by literals matching their class names; four sit
            // under IFormulaInformation.
            containerRegistry.Register<IFormulaInformation, SalaryOfDayFormulaInformation>("SalaryOfDayFormulaInformation");
            containerRegistry.Register<IFormulaInformation, DebitReportFormulaInformation>("DebitReportFormulaInformation");
            containerRegistry.Register<IFormulaInformation, ExtraTimeByRulesFormulaInformation>("ExtraTimeByRulesFormulaInformation");
            // A singleton, so every consumer of IFormulaInformationRepository shares one instance
            // for the container's lifetime.
            containerRegistry.RegisterSingleton<IFormulaInformationRepository, FormulaInformationRepository>();

            // Only one formula-defaults provider is registered, keyed by its short class name.
            // FormulaSettingDefaultsRepository on the next line is again a shared singleton.
            containerRegistry.Register<IFormulaDefaults, HolidayFormulaDefaults>(typeof(HolidayFormulaDefaults).Name);
            containerRegistry.RegisterSingleton<IFormulaSettingDefaultsRepository, FormulaSettingDefaultsRepository>();
            
            // The notifying service has no singleton marking. CastService and RoleManager are
            // singletons, so any state they hold is shared by all who resolve them.
            containerRegistry.Register<IActivityRequestNotifyingService, ActivityRequestNotifyingService>();
            containerRegistry.RegisterSingleton<ICastService, CastService>();
            containerRegistry.RegisterSingleton<IRoleManager, RoleManager>();
            
            // Unnamed, which makes ctrlCountdownTemplate the default ICountdownTemplatesControl.
            // The countdown manager, contract view service and scheduling service around it are
            // singletons.
            containerRegistry.Register<ICountdownTemplatesControl, ctrlCountdownTemplate>();
            containerRegistry.RegisterSingleton<ICountDownManager, CountDownManager>();
            containerRegistry.RegisterSingleton<IContractViewService, ContractViewService>();

            containerRegistry.RegisterSingleton<ICountdownSchedulingService, CountdownSchedulingService>();

            // PersonTabControl
            containerRegistry.Register<IPersonTabControl, ctrlContract>("ctrlContract");
            // Person tab controls are named IPersonTabControl entries keyed by their own class
            // names. Another tab needs another distinct name under the same interface.
            containerRegistry.Register<IPersonTabControl, ctrlPersTour>("ctrlPersTour");
            containerRegistry.Register<IPersonTabControl, ctrlAuditions>("ctrlAuditions");

            // Activity
            containerRegistry.RegisterSingleton<IActivityService, ActivityService>();
            // All five activity, stage and department information services in this block are
            // singletons, so each interface yields one shared instance.
            containerRegistry.RegisterSingleton<IActivityViewService, ActivityViewService>();
            containerRegistry.RegisterSingleton<IActivityDepartmentInformationService, ActivityDepartmentInformationService>();
            containerRegistry.RegisterSingleton<IProductionDepartmentInformationService, ProductionDepartmentInformationService>();
            containerRegistry.RegisterSingleton<IStageViewService, StageViewService>();

            containerRegistry.RegisterSingleton<IBasicCastMailingService, BasicCastMailingService>();

            // Reminder Handler
            containerRegistry.Register<IReminderObjectHandler, ContractReminderHandler>("ContractReminderHandler");
            // Reminder handlers, like the commands above, are named entries of one interface keyed
            // by literal class names.
            containerRegistry.Register<IReminderObjectHandler, ActivityReminderHandler>("ActivityReminderHandler");

            // Options Pages
            containerRegistry.Register<IOptionsPage, TourOptionsPage>("TourOptionsPage");
            // ContactSettingsPage is keyed by FullName, which includes the namespace, while
            // TourOptionsPage uses a bare literal. Lookups of these two pages need different key
            // forms.
            containerRegistry.Register<IOptionsPage, ContactSettingsPage>(typeof(ContactSettingsPage).FullName);

            // Contract
            containerRegistry.Register<ICreateContractDateCommand, CreateActivityContractDateCommand>("CreateActivityContractDateCommand");
            // Together with the entry above, five contract-date commands share
            // ICreateContractDateCommand, each keyed by a literal equal to its class name.
            containerRegistry.Register<ICreateContractDateCommand, CreateCastContractDateCommand>("CreateCastContractDateCommand");
            containerRegistry.Register<ICreateContractDateCommand, CreateSimpleContractDateCommand>("CreateSimpleContractDateCommand");
            containerRegistry.Register<ICreateContractDateCommand, CreateTemplateContractDatesCommand>("CreateTemplateContractDatesCommand");
            containerRegistry.Register<ICreateContractDateCommand, CreateRehearsalPaymentContractDateCommand>("CreateRehearsalPaymentContractDateCommand");
            
            // Activity List Grouping
            containerRegistry.Register<IActivityListGrouping, ActivityGroupingProduction>("ActivityGroupingProduction");
            // With the entry above, ten activity-list groupings share IActivityListGrouping, each
            // keyed by its class name.
            containerRegistry.Register<IActivityListGrouping, ActivityGroupingMonth>("ActivityGroupingMonth");
            containerRegistry.Register<IActivityListGrouping, ActivityGroupingWeek>("ActivityGroupingWeek");
            containerRegistry.Register<IActivityListGrouping, ActivityGroupingDate>("ActivityGroupingDate");
            containerRegistry.Register<IActivityListGrouping, ActivityGroupingDayOfWeek>("ActivityGroupingDayOfWeek");
            containerRegistry.Register<IActivityListGrouping, ActivityGroupingSubscriptionsName>("ActivityGroupingSubscriptionsName");
            containerRegistry.Register<IActivityListGrouping, ActivityGroupingSubscriptionsSort>("ActivityGroupingSubscriptionsSort");
            containerRegistry.Register<IActivityListGrouping, ActivityGroupingSubSubscriptionsName>("ActivityGroupingSubSubscriptionsName");
            containerRegistry.Register<IActivityListGrouping, ActivityGroupingStages>("ActivityGroupingStages");
            containerRegistry.Register<IActivityListGrouping, ActivityGroupingStageGroups>("ActivityGroupingStageGroups");

            // Dashboard Views
            containerRegistry.Register<IDashboardViewProvider, ActivityDashboardViewProvider>("ActivityDashboardViewProvider");
            containerRegistry.Register<IDashboardViewProvider, HistoryDashboardViewProvider>("HistoryDashboardViewProvider");
            // Unnamed default mapping for the history settings editor, apart from the named
            // dashboard providers around it.
            containerRegistry.Register<IHistoryDashboardViewSettings, HistoryDashboardViewSettingsEditorDialog>();
            // The key "RoomReservationDashboardViewProvider" is not the class name
            // ReservationRequestsDashboardViewProvider, so lookups must use this key string.
            containerRegistry.Register<IDashboardViewProvider, ReservationRequestsDashboardViewProvider>("RoomReservationDashboardViewProvider");

            // Shift
            containerRegistry.RegisterSingleton<IShiftService, ShiftService>();

            // Schedule Views
            containerRegistry.Register<IScheduleViewControl, ScheduleCalendarViewControl>("ScheduleCalendarViewControl");
            // Two schedule view controls and three activity color providers, all keyed by literal
            // class names and without singleton marking.
            containerRegistry.Register<IScheduleViewControl, ScheduleYearViewControl>("ScheduleYearViewControl");
            containerRegistry.Register<IActivityColorProvider, EmptyActivityColorProvider>("EmptyActivityColorProvider");
            containerRegistry.Register<IActivityColorProvider, ActivityTypeActivityColorProvider>("ActivityTypeActivityColorProvider");
            containerRegistry.Register<IActivityColorProvider, ProductionActivityColorProvider>("ProductionActivityColorProvider");

            // StageDetail Pages
            containerRegistry.Register<IStageDetailPage, BasicStageDetailsPage>("BasicStageDetailsPage");
            // With the entry above, four stage detail pages share IStageDetailPage under
            // class-name keys.
            containerRegistry.Register<IStageDetailPage, TechnicalStageDetailsPage>("TechnicalStageDetailsPage");
            containerRegistry.Register<IStageDetailPage, OpenAirStageDetailsPage>("OpenAirStageDetailsPage");
            containerRegistry.Register<IStageDetailPage, AttachmentsStageDetailPage>("AttachmentsStageDetailPage");
            
            // Plan Settings Pages
            containerRegistry.Register<IPlanSettingsPage, GeneralPlanSettingsPage>(nameof(GeneralPlanSettingsPage));
            // ExportPlan is the alias from the using directive. nameof yields only the last
            // identifier, so this key is "ColumnSettingsPage", with neither the alias nor the
            // namespace.
            containerRegistry.Register<IPlanSettingsPage, ExportPlan.ColumnSettingsPage>(nameof(ExportPlan.ColumnSettingsPage));
            containerRegistry.Register<IPlanSettingsPage, ExportPlanSettingsPage>(nameof(ExportPlanSettingsPage));
            
            // Activity Pages
            containerRegistry.Register<IActivityPage, ActivityResourcesPage>(nameof(ActivityResourcesPage));
            
            // Role Extending Information Pages
            containerRegistry.Register<IRoleExtendingInformationPage, ctrlRoleQualification>("RoleQualifications");

            // ActivityListTemplate
            containerRegistry.RegisterSingleton<IActivityListTemplate, ActivityListTemplateProductions>(nameof(ActivityListTemplateProductions));
            // With the entry above, six activity list templates are singletons keyed by nameof.
            // Each key holds its own single instance, reused on every later resolve of that key.
            containerRegistry.RegisterSingleton<IActivityListTemplate, ActivityListTemplateProduction>(nameof(ActivityListTemplateProduction));
            containerRegistry.RegisterSingleton<IActivityListTemplate, ActivityListTemplateSubscriptionsByProductions>(nameof(ActivityListTemplateSubscriptionsByProductions));
            containerRegistry.RegisterSingleton<IActivityListTemplate, ActivityListTemplateBySubscriptions>(nameof(ActivityListTemplateBySubscriptions));
            containerRegistry.RegisterSingleton<IActivityListTemplate, ActivityListTemplateNone>(nameof(ActivityListTemplateNone));
            containerRegistry.RegisterSingleton<IActivityListTemplate, ActivityListTemplateActivitiesByTypesAndStages>(nameof(ActivityListTemplateActivitiesByTypesAndStages));

            // Daily Schedule Templates
            foreach (var type in new[] { typeof(EmptyDailyScheduleTemplate), typeof(DefaultDailyScheduleTemplate), typeof(AlphabeticalDailyScheduleTemplate) })
            {
                // Non-generic overload taking the service type, implementation type and key. Each
                // of the three templates becomes a shared instance keyed by its short name, for
                // example "EmptyDailyScheduleTemplate".
                containerRegistry.RegisterSingleton(typeof(IDailyScheduleTemplate), type, type.Name);
            }

            // Production Plan
            foreach (var type in new[]
            {
                typeof(KeyDataArtTemplate), typeof(KeyDataArtPlanWithRehearsalCountTemplate), typeof(TechnicalTemplate),
                typeof(PerformanceOverviewTemplate), typeof(ProductionCastTemplate)
            })
            {
                // Production plan templates have no singleton marking and are keyed by FullName,
                // the namespace-qualified name. This differs from the short Name used for daily
                // schedule templates, so these must be resolved with the full string.
                containerRegistry.Register(typeof(IProductionPlanTemplate), type, type.FullName);
            }
            // Activity Calendar
            foreach (var type in new[]
            {
                typeof(EmptyActivityCalendar), typeof(HorizontalCalendarTemplate), typeof(VerticalCalendarTemplate), typeof(YearPerformanceCalender)
            })
            {
                // The four activity calendar templates follow the same pattern: no singleton
                // marking, keyed by FullName.
                containerRegistry.Register(typeof(IActivityCalendarTemplate), type, type.FullName);
            }
            // Cast And Perstatus Plan
            foreach (var type in new[]
            {
                typeof(EmptyCastAndPersStatusPlanTemplate), typeof(CastPlanTemplate), typeof(CastWithFeesPlanTemplate), 
                typeof(PersStatusPlanTemplate), typeof(DefaultCastAndPersstatusPlanTemplate)
            })
            {
                // The five CastAndPersStatusPlan templates are also keyed by FullName.
                containerRegistry.Register(typeof(ICastAndPersStatusPlanTemplate), type, type.FullName);
            }

            // Department Schedule Service
            containerRegistry.RegisterSingleton<IDepartmentScheduleService, DepartmentScheduleService>();

            // Registers frmVertragsSuche as a named IView under its short class name. The contract
            // search view in OnInitialized names the same class through an assembly-qualified
            // string.
            containerRegistry.Register<IView, frmVertragsSuche>(nameof(frmVertragsSuche));
        }

        /// <summary>
        /// Declarative from here on. Each RegisterView returns an object whose WithCommand attaches
        /// a show command for the view. Each AsAction adds one menu or toolbar entry for that
        /// command, and a view can carry several. Views here with no AsAction get no entry in this
        /// method.
        /// </summary>
        public void OnInitialized(IContainerProvider containerProvider)
        {
            // All declarations below go through this single registrar.
            var registrar = containerProvider.Resolve<IRegistrar>();

            // Adds this assembly's resource manager to the registrar. The LabelId values below,
            // such as "mainmenu_dispo_showabsenteeismview", have the form of resource keys.
            registrar.RegisterStringResources(Properties.Resources.ResourceManager);
            registrar.RegisterFeature<ActivityResourcesFeature>();

            // Parent action configurations for the Dispo, management and closings groups. The
            // DispoChild, ManagementChild and ClosingsChild configurations below place entries
            // under them.
            registrar.RegisterAction(new DispoActionConfiguration());
            registrar.RegisterAction(new ManagementActionConfiguration());
            registrar.RegisterAction(new ClosingsActionConfiguration());

            // Annual Accounts
            registrar.RegisterView(new ViewConfiguration
            {
                Id = "jalbeno.perso.showannualaccountsview",
                ImplementingType = "Jalbeno.Perso.Forms.Verwaltung.AnnualAccountsDialog, TS_Perso.Forms",
                ViewSecurityPolicyType = "Jalbeno.Perso.Forms.Verwaltung.TimeAccountPerMonthViewSecurityPolicy, TS_Perso.Forms"
            })
                .WithCommand(new ShowViewCommandConfiguration
                {
                    Id = "jalbeno.perso.showannualaccountsview"
                })
                .AsAction(new ClosingsChildActionConfiguration
                {
                    Id = "mainmenu.closings.showannualaccountsview",
                    OrderIndex = 320,
                    LabelId = "mainmenu_closings_showannualaccountsview"
                });

            // Unlike the annual accounts view above, whose command id equals its view id, the view
            // id and command id differ here. This view also sets no ViewSecurityPolicyType. Its
            // OrderIndex 200 lies between the contract search (3) and duty roster (310) management
            // entries in this file.
            registrar.RegisterView(new ViewConfiguration
            {
                Id = "jalbeno.dispo.planpermissionsettingsview",
                ImplementingType = "Jalbeno.Dispo.Forms.Plan.PlanPermissionSettingsView, TS_Dispo.Forms"
            })
                .WithCommand(new ShowViewCommandConfiguration
                {
                    Id = "jalbeno.dispo.showplanpermissionsettingsview"
                })
                .AsAction(new ManagementChildActionConfiguration
                {
                    Id = "mainmenu.management.showplanpermissionsettingsview",
                    LabelId = "mainmenu_management_showplanpermissionsettingsview",
                    OrderIndex = 200
                });

            // The only command in this file with a FeatureId, set to the view's own id. It has two
            // actions: a management menu entry at OrderIndex 3 and a main toolbar button at
            // OrderIndex 305. Both use icon "Contract" and the same label key.
            registrar.RegisterView(new ViewConfiguration
                {
                    Id = "jalbeno.contact.searchcontractsview",
                    ImplementingType = "Jalbeno.Kontakt.Vertraege.frmVertragsSuche, TS_Kontakt",
                    ViewSecurityPolicyType = "Jalbeno.Kontakt.Contracts.ContractManagementSecurityPolicy, TS_Kontakt"
                })
                .WithCommand(new ShowViewCommandConfiguration
                {
                    Id = "jalbeno.contact.showsearchcontractsview",
                    FeatureId = "jalbeno.contact.searchcontractsview"
                })
                .AsAction(new ManagementChildActionConfiguration
                {
                    Id = "mainmenu.management.showsearchcontractsview",
                    IconId = "Contract",
                    LabelId = "mainmenu_management_showsearchcontractsview",
                    OrderIndex = 3
                })
                .AsAction(new MainToolbarActionConfiguration
                {
                    Id = "maintoolbar.showsearchcontractsview",
                    IconId = "Contract",
                    OrderIndex = 305,
                    LabelId = "mainmenu_management_showsearchcontractsview"
                });

            // No AsAction here, so this view has no menu entry of its own. It opens only when
            // something runs the command id "jalbeno.contract.showcontractviewcommand".
            registrar.RegisterView(new ViewConfiguration
                {
                    Id = "jalbeno.contact.contractview",
                    ImplementingType = "Jalbeno.Kontakt.Contracts.ContractDetailsView, TS_Kontakt"
                })
                .WithCommand(new ShowViewCommandConfiguration
                {
                    Id = "jalbeno.contract.showcontractviewcommand"
                });

            // These ids use capitalized segments, and the view id matches the implementing class
            // name without its assembly part. OrderIndex 500 lies between absenteeism (320) and
            // tour management (999) among the Dispo children here.
            registrar.RegisterView(new ViewConfiguration
            {
                Id = "Jalbeno.Dispo.Forms.CountdownScheduleView",
                ImplementingType = "Jalbeno.Dispo.Forms.CountdownScheduleView, TS_Dispo.Forms"
            })
                .WithCommand(new ShowViewCommandConfiguration
                {
                    Id = "Jalbeno.Dispo.Forms.CountdownScheduleCommand"
                })
                .AsAction(new DispoChildActionConfiguration
                {
                    Id = "mainmenu.Dispo.CountdownScheduleAction",
                    OrderIndex = 500,
                    LabelId = "mainmenu_Dispo_CountdownScheduleAction"
                });

            // Registers a view and its command but no action, so it gets no menu or toolbar entry.
            // It is reached by running "jalbeno.dispo.forms.openstagedetailsview".
            registrar.RegisterView(new ViewConfiguration
            {
                Id = "Jalbeno.Dispo.Forms.StageDetailsView",
                ImplementingType = "Jalbeno.Dispo.Forms.StageDetailsView, TS_Dispo.Forms",
            })
                .WithCommand(new ShowViewCommandConfiguration
                {
                    Id = "jalbeno.dispo.forms.openstagedetailsview"
                });

            // In CLR type names "+" marks a nested type, so ViewNameGenerator and
            // ViewSecurityPolicy are classes declared inside frmDienstplanEinstellungen. Replacing
            // the "+" with "." would stop the lookup by name from finding them.
            registrar.RegisterView(new ViewConfiguration
            {
                Id = "jalbeno.perso.dutyrosterconfigurationview",
                ImplementingType = "Jalbeno.Perso.Forms.EinsatzPlan.frmDienstplanEinstellungen, TS_Perso.Forms",
                ViewNameGeneratorType =
                    "Jalbeno.Perso.Forms.EinsatzPlan.frmDienstplanEinstellungen+ViewNameGenerator, TS_Perso.Forms",
                ViewSecurityPolicyType =
                    "Jalbeno.Perso.Forms.EinsatzPlan.frmDienstplanEinstellungen+ViewSecurityPolicy, TS_Perso.Forms"
            })
                .WithCommand(new ShowViewCommandConfiguration
                {
                    Id = "jalbeno.perso.showdutyrosterconfigurationview"
                })
                .AsAction(new ManagementChildActionConfiguration
                {
                    Id = "mainmenu.management.showdutyrosterconfigurationview",
                    OrderIndex = 310,
                    LabelId = "mainmenu_management_showdutyrosterconfigurationview"
                });

            // Placed under the tools children at OrderIndex 999, while its action id uses the
            // segment "extras".
            registrar.RegisterView(new ViewConfiguration
            {
                Id = "jalbeno.dispo.historyview",
                ImplementingType = "Jalbeno.Dispo.Forms.History.HistoryView, TS_Dispo.Forms"
            })
                .WithCommand(new ShowViewCommandConfiguration
                {
                    Id = "jalbeno.dispo.showhistoryview"
                })
                .AsAction(new ToolsChildActionConfiguration
                {
                    Id = "mainmenu.extras.showhistoryview",
                    LabelId = "mainmenu_extras_showhistoryview",
                    OrderIndex = 999
                });

            // Shares TimeAccountPerMonthViewSecurityPolicy with the annual accounts view.
            // OrderIndex 330 is next to that view's 320 among the closings children.
            registrar.RegisterView(new ViewConfiguration
            {
                Id = "jalbeno.perso.timeaccountsview",
                ImplementingType =
                    "Jalbeno.Perso.Forms.Verwaltung.frmZeitkontenMonat, TS_Perso.Forms",
                ViewSecurityPolicyType =
                    "Jalbeno.Perso.Forms.Verwaltung.TimeAccountPerMonthViewSecurityPolicy, TS_Perso.Forms"
            })
                .WithCommand(new ShowViewCommandConfiguration
                {
                    Id = "jalbeno.perso.showtimeaccountsview",
                })
                .AsAction(new ClosingsChildActionConfiguration
                {
                    Id = "mainmenu.closings.showtimeaccountsview",
                    OrderIndex = 330,
                    LabelId = "mainmenu_closings_showtimeaccountsview"
                });

            // OrderIndex 999 is also used by the history entry, but that one sits under the tools
            // children, so the two values are not in the same list.
            registrar.RegisterView(new ViewConfiguration
            {
                Id = "jalbeno.dispo.tourmanagementview",
                ImplementingType = "Jalbeno.Dispo.Forms.Tours.TourManagementView, TS_Dispo.Forms"
            })
                .WithCommand(new ShowViewCommandConfiguration
                {
                    Id = "jalbeno.dispo.showtourmanagementview"
                })
                .AsAction(new DispoChildActionConfiguration
                {
                    Id = "mainmenu.dispo.showtourmanagementview",
                    LabelId = "mainmenu_dispo_showtourmanagementview",
                    OrderIndex = 999
                });

            // No action is attached; the view is opened through its command id. Like the duty
            // roster view, it names a nested ViewNameGenerator type by string.
            registrar.RegisterView(new ViewConfiguration
            {
                Id = "jalbeno.dispo.tourdetailsview",
                ImplementingType = "Jalbeno.Dispo.Forms.Tours.TourDetailsView, TS_Dispo.Forms",
                ViewNameGeneratorType = "Jalbeno.Dispo.Forms.Tours.TourDetailsView+ViewNameGenerator, TS_Dispo.Forms"
            })
                .WithCommand(new ShowViewCommandConfiguration
                {
                    Id = "jalbeno.dispo.showtourdetailsview"
                });

            // A command with no view or action: it uses ImplementingTypeName rather than
            // ViewConfiguration's ImplementingType, and gets no menu or toolbar entry here.
            registrar.RegisterCommand(new CommandConfiguration
            {
                Id = "jalbeno.perso.showdailydepartmentdataviewcommand",
                ImplementingTypeName = "Jalbeno.Perso.Forms.Commands.ShowDailyDepartmentDataViewCommand, TS_Perso.Forms"
            });

            // A second command with no view and no action in this method.
            registrar.RegisterCommand(new CommandConfiguration
            {
                Id = "jalbeno.perso.createdefaultbonusesfortourcontractscommand",
                ImplementingTypeName = "Jalbeno.Perso.Forms.Commands.CreateDefaultBonusesForTourContractsCommand, TS_Perso.Forms"
            });
            
            // SingleInstance = true is set on this view only in this file. It appears twice: as a
            // Dispo menu entry at OrderIndex 1 and as a toolbar button at OrderIndex 100, ahead of
            // the contract search button's 305. Both entries use LabelId "Dispo" and icon "Table".
            registrar.RegisterView(new ViewConfiguration
            {
                Id = "jalbeno.dispo.scheduleView",
                ImplementingType = "Jalbeno.Dispo.Forms.Schedule.ScheduleView, TS_Dispo.Forms",
                SingleInstance = true
            })
                .WithCommand(new ShowViewCommandConfiguration
                {
                    Id = "jalbeno.dispo.showscheduleView"
                })
                .AsAction(new DispoChildActionConfiguration
                 {
                     Id = "mainmenu.management.showscheduleView",
                     LabelId = "Dispo",
                     IconId = "Table",
                     OrderIndex = 1
                 })
                .AsAction(new MainToolbarActionConfiguration
                {
                    Id = "maintoolbar.dispo.showscheduleView",
                    LabelId = "Dispo",
                    IconId = "Table",
                    OrderIndex = 100
                });

            // Dispo child at OrderIndex 320. Its view, command and action ids share the
            // "absenteeismview" stem but are three separate strings, and each must match wherever
            // it is referenced.
            registrar.RegisterView(new ViewConfiguration
            {
                Id = "jalbeno.perso.absenteeismview",
                ImplementingType = "Jalbeno.Perso.Forms.EinsatzPlan.frmAbsenteeism, TS_Perso.Forms"
            })
                .WithCommand(new ShowViewCommandConfiguration
                {
                    Id = "jalbeno.perso.showabsenteeismview"
                })
                .AsAction(new DispoChildActionConfiguration
                {
                    Id = "mainmenu.dispo.showabsenteeismview",
                    OrderIndex = 320,
                    LabelId = "mainmenu_dispo_showabsenteeismview"
                });
        }
    }
}
