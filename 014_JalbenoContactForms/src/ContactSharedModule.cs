/*
 * Registers the contact feature's services, export and import jobs, person tab pages, dashboards,
 * filters and reminder handling in the dependency container, then wires its views, commands and
 * menu or toolbar entries through the registrar. RegisterTypes only records type mappings.
 * OnInitialized receives a container provider, resolves IRegistrar from it and uses it to attach
 * UI entries. Much of the UI is named by id strings and assembly-qualified type names, so the
 * method refers to those forms and dialogs as text rather than by compile-time type.
 */
using System;
using System.Collections.Generic;
using Jalbeno.Contract;
using Jalbeno.Core;
using Jalbeno.Core.Actions;
using Jalbeno.Core.ActionConfigurations;
using Jalbeno.Core.Commands;
using Jalbeno.Core.Forms;
using Jalbeno.Core.Forms.Dashboard;
using Jalbeno.Core.Forms.Import;
using Jalbeno.Core.Forms.Interfaces;
using Jalbeno.Core.Forms.Reminder;
using Jalbeno.Core.Forms.Views;
using Jalbeno.Core.Interfaces;
using Jalbeno.Core.Jobs;
using Jalbeno.Core.PlanGenerator;
using Jalbeno.Core.Reminder;
using Jalbeno.Dispo.Appointments;
using Jalbeno.Framework.Composite.Ioc;
using Jalbeno.Framework.Composite.Modularity;
using Jalbeno.Contact.Forms.Dashboard;
using Jalbeno.Contact.Forms.Export;
using Jalbeno.Contact.Forms.Filter;
using Jalbeno.Contact.Forms.Properties;
using Jalbeno.Contact.Forms.Services;
using Jalbeno.Contact.Services;
using Jalbeno.DataClasses;
using Jalbeno.DataClasses.Security;
using Jalbeno.DataClasses.Warnings;
using Jalbeno.DataClasses.Warnings.WarningTypes;
using Jalbeno.Kontakt;
using Jalbeno.Kontakt.Addressplan;
using Jalbeno.Kontakt.Commands;
using Jalbeno.Kontakt.Export;
using Jalbeno.Kontakt.Forms.Controls;
using Jalbeno.Kontakt.Import;
using Jalbeno.Kontakt.Services;

namespace Jalbeno.Contact.Forms
{
    /// <summary>
    /// Names the module Contact.Shared and tags it with eight products, from Contact through
    /// Invoice.
    /// </summary>
    [Module(ModuleName = "Contact.Shared")]
    [JalbenoProductAttribute(JalbenoProduct.Contact)]
    [JalbenoProductAttribute(JalbenoProduct.Management)]
    [JalbenoProductAttribute(JalbenoProduct.Dispo)]
    [JalbenoProductAttribute(JalbenoProduct.Time)]
    [JalbenoProductAttribute(JalbenoProduct.Output)]
    [JalbenoProductAttribute(JalbenoProduct.Sap)]
    [JalbenoProductAttribute(JalbenoProduct.Configurator)]
    [JalbenoProductAttribute(JalbenoProduct.Invoice)]
    public class ContactSharedModule : IModule
    {
        /// <summary>
        /// Singleton registrations share one instance for every resolve, while plain Register calls
        /// map a type per resolve. Named registrations let several implementations sit under one
        /// interface, such as two IJob entries, "importjob" and "personexportjob".
        /// </summary>
        public void RegisterTypes(IContainerRegistry containerRegistry)
        {
            containerRegistry.RegisterSingleton<IContractExportManager, ContractExportManager>();
            containerRegistry.RegisterSingleton<IPersonDataExportManager, PersonDataExportManager>();
            containerRegistry.Register<IPersonDataExportProvider, AddressPlanExportProvider>("AddressPlanExportProvider");
            containerRegistry.Register<IJob, ImportAddressDataJob>("importjob");
            containerRegistry.Register<IJob, PersonDataExportJob>("personexportjob");


            containerRegistry.RegisterSingleton<IContractDataService, ContractDataService>();
            containerRegistry.RegisterSingleton<ITimeAccountEntryDataService, TimeAccountEntryDataService>();
            containerRegistry.RegisterSingleton<IContactService, ContactService>();
            containerRegistry.RegisterSingleton<IContactViewService, ContactViewService>();
            containerRegistry.RegisterSingleton<IContractService, ContractService>();
            // AddressPlanExtender is the one singleton here that also carries a name, as an
            // IPlanGeneratorExtender.
            containerRegistry.RegisterSingleton<IPlanGeneratorExtender, AddressPlanExtender>("AddressPlanExtender");

            // The seven person tab controls share IPersonTabControl, so the loop below gives each
            // one its class name as its registration name.
            var tabControlTypes  = new List<Type>()
            {
                typeof(ctrlBodyMeasurements),
                    typeof(ctrl_PersStamm),
                    typeof(ctrl_PersDetail),
                    typeof(ctrlPersStatus),
                    typeof(ctrlPersonQualification),
                    typeof(PersonAttachmentPage),
                    typeof(ctrl_Presse),

            };
            foreach (var tabControlType in tabControlTypes)
            {
                // The name comes from Type.Name, so ctrl_PersStamm is registered as
                // "ctrl_PersStamm". Renaming a class changes its key.
                containerRegistry.Register(typeof(IPersonTabControl), tabControlType, tabControlType.Name);
            }
            // ctrlPersStatus is also registered as a tab control above. Here it is mapped a second
            // time, under IContractDetailsPage, with the same name.
            containerRegistry.Register<IContractDetailsPage, ctrlPersStatus>("ctrlPersStatus");

            containerRegistry.Register<IPersonAppointmentRepository, PersonAppointmentRepository>();

            // Each dashboard comes as a provider and a view pair, both registered by name: one
            // pair for contacts and one for personal notes.
            containerRegistry.Register<IDashboardViewProvider, ContactDashboardViewProvider>("ContactDashboardViewProvider");
            containerRegistry.Register<IDashboardView, ContactDashboardView>("ContactDashboardView");

            containerRegistry.Register<IDashboardViewProvider, PersNoteDashboardViewProvider>("PersNoteDashboardViewProvider");
            containerRegistry.Register<IDashboardView, PersNoteDashboardControl>("PersNoteDashboardControl");

            containerRegistry.RegisterSingleton<IWarningType, InvalidContactWarningType>("InvalidContactWarningType");

            containerRegistry.Register<IPersonsFilterControl,PersonExtraInformationFilterControl>("PersonExtraInformationFilterControl");
            containerRegistry.Register<IPersonsFilterControl, PersonalNotesFilterControl>("PersonalNotesFilterControl");

            containerRegistry.Register<IReminderObjectHandler, PersonReminderHandler>("PersonReminderHandler");

            // The merge form sits in the Forms2 namespace, which is not imported, so it is written
            // with its full name.
            containerRegistry.Register<IMergeContacts, Jalbeno.Kontakt.Forms2.frmMergeContacts>();
            containerRegistry.RegisterSingleton<IAddressService, AddressService>();


        }

        public void OnInitialized(IContainerProvider containerProvider)
        {
            // The registrar comes from the container here because OnInitialized only gets a
            // provider, not the registry.
            var registrar = containerProvider.Resolve<IRegistrar>();
            // Adds the module's string resources to the registrar before any view or action is
            // registered.
            registrar.RegisterStringResources(Resources.ResourceManager);
            // The management, output and export action configurations are registered first in this
            // method, ahead of the entries below that use the matching child configuration types.
            registrar.RegisterAction(new ManagementActionConfiguration());
            registrar.RegisterAction(new OutputActionConfiguration());
            registrar.RegisterAction(new ExportActionConfiguration());
            // This is the address list preview. Its report is named by ReportType, and its show
            // command is exposed twice: as an output menu entry at OrderIndex 401 and as a toolbar
            // button at 250. Both use the same icon and label id.
            registrar.RegisterView(new TsDocumentPreviewViewConfiguration
                {
                    Id = "jalbeno.contact.addresslistview",
                    ReportType = "Jalbeno.Contact.Forms.AddressPlan, TS_Contact.Forms"
                })
                .WithCommand(new ShowViewCommandConfiguration
                {
                    Id = "jalbeno.contact.showaddresslistview",
                })
                .AsAction(new OutputChildActionConfiguration
                {
                    Id = "mainmenu.output.showaddresslistview",
                    IconId = "Addresslist",
                    LabelId = "mainmenu_output_showaddresslistview",
                    OrderIndex = 401
                })
                .AsAction(new MainToolbarActionConfiguration
                {
                    Id = "maintoolbar.showaddresslistview",
                    IconId = "Addresslist",
                    LabelId = "mainmenu_output_showaddresslistview",
                    OrderIndex = 250
                });
            // The person details view has a show command but no menu or toolbar action.
            registrar.RegisterView(new ViewConfiguration
                {
                    Id = "jalbeno.contact.persondetailsview",
                    ImplementingType = "Jalbeno.Kontakt.Forms.frmPersDetail, TS_Kontakt",
                })
                .WithCommand(new ShowViewCommandConfiguration
                {
                    Id = "jalbeno.contact.showpersondetailsview",
                });


            // This view uses the same form type, frmPersDetail, as the details view. It passes
            // showsearch = true through its PropertyBag, and adds a management menu entry and a
            // toolbar button with icon and label.
            registrar.RegisterView(new ViewConfiguration
                {
                    Id = "jalbeno.contact.personsview",
                    ImplementingType = "Jalbeno.Kontakt.Forms.frmPersDetail, TS_Kontakt",
                    PropertyBag = new Dictionary<string, object> { { "showsearch", true } }
                })
                .WithCommand(new ShowViewCommandConfiguration
                {
                    Id = "jalbeno.contact.showpersonsview",
                })
                .AsAction(new ManagementChildActionConfiguration
                {
                    Id = "mainmenu.management.showpersonsview",
                    LabelId = "mainmenu_management_showpersonsview",
                    OrderIndex = 2,
                    IconId = "PersonsRegister",
                })
                .AsAction(new MainToolbarActionConfiguration
                {
                    Id = "maintoolbar.showpersonsview",
                    LabelId = "mainmenu_management_showpersonsview",
                    IconId = "PersonsRegister",
                    Style = ActionStyle.IconAndLabel,
                    OrderIndex = 301
                });
            // This adds a second command for the existing persons view instead of a new view. Its
            // TabPage parameter is nameof(ctrlPersStatus), which is "ctrlPersStatus", the same
            // name the tab control was registered under above. The command is tied to the feature
            // id jalbeno.contact.calendar. Its action is a child of the persons toolbar button
            // through ParentId.
            registrar.RegisterCommand(new ShowViewCommandConfiguration
                {
                    ViewId = "jalbeno.contact.personsview",
                    Id = "Jalbeno.Contact.ShowPersonsView#CalendarPage",
                    ViewParameters = new List<Tuple<string, string>>() { Tuple.Create("TabPage", nameof(ctrlPersStatus)) },
                    FeatureId = "jalbeno.contact.calendar"
                })
                .AsAction(new ActionConfiguration
                {
                    Id = "maintoolbar.showpersonsview.calendarpage",
                    ParentId = "maintoolbar.showpersonsview",
                    OrderIndex = 330,
                    LabelId = "maintoolbar_showpersonsview_calendarpage"
                });

            // In ViewSecurityPolicyType, the '+' is .NET's nested-type syntax, so the policy is
            // the ViewSecurityPolicy type nested inside frmImport. The action hangs under
            // mainmenu.tools.import at OrderIndex 400.
            registrar.RegisterView(new ViewConfiguration
                {
                    Id = "jalbeno.contact.importpersonsview",
                    ImplementingType = "Jalbeno.Kontakt.Forms.frmImport, TS_Kontakt",
                    ViewSecurityPolicyType = "Jalbeno.Kontakt.Forms.frmImport+ViewSecurityPolicy, TS_Kontakt"
                })
                .WithCommand(new ShowViewCommandConfiguration
                {
                    Id = "jalbeno.contact.showimportpersonsview",
                })
                .AsAction(new ActionConfiguration
                {
                    Id = "mainmenu.tools.importpersons",
                    LabelId = "mainmenu_tools_importpersons",
                    OrderIndex = 400,
                    ParentId = "mainmenu.tools.import"
                });

            // The dialog command requires the role "Konfigurieren". It passes the import
            // controller's type name to ImportDataConfigurationDialog under the key "controller".
            // Its action sits beside the import entry under the same parent, at OrderIndex 401.
            registrar.RegisterCommand(new ShowDialogCommandConfiguration
                {
                    Id = "jalbeno.contact.showautomaticpersonsimportdialog",
                    DialogType = "Jalbeno.Core.Forms.Import.ImportDataConfigurationDialog, TS_Core.Forms",
                    RequiredRoles = "Konfigurieren",
                    DialogParameters =
                        new List<Tuple<string, string>>
                        {
                            new Tuple<string, string>("controller",
                                "Jalbeno.Kontakt.Import.ContactDataImportController, TS_Kontakt")
                        }
                })
                .AsAction(new ActionConfiguration
                {
                    Id = "mainmenu.tools.showautomaticpersonsimportdialog",
                    LabelId = "mainmenu_tools_showautomaticpersonsimportdialog",
                    OrderIndex = 401,
                    ParentId = "mainmenu.tools.import"
                });

            // The export dialog command has no RequiredRoles. It shows up as an export child entry
            // at OrderIndex 401.
            registrar.RegisterCommand(new ShowDialogCommandConfiguration
                {
                    Id = "jalbeno.contact.showpersondataexportdialog",
                    DialogType = "Jalbeno.Contact.Forms.Export.PersonDataExportDialog, TS_Contact.Forms",
                })
                .AsAction(new ExportChildActionConfiguration
                {
                    Id = "mainmenu.export.showpersondataexportdialog",
                    LabelId = "mainmenu_export_showpersondataexportdialog",
                    OrderIndex = 401
                });
            // The command id here is the same string as the view id. The action takes its Label
            // text straight from Resources, where the other entries give a LabelId.
            registrar.RegisterView(new ViewConfiguration
                {
                    Id = "jalbeno.contact.mergepersonsview",
                    ImplementingType = "Jalbeno.Kontakt.Forms2.frmContactMerge, TS_Kontakt",
                })
                .WithCommand(new ShowViewCommandConfiguration
                {
                    Id = "jalbeno.contact.mergepersonsview",
                })
                .AsAction(new ToolsChildActionConfiguration
                {
                    Id = "mainmenu.tools.mergepersonsview",
                    Label = Resources.ContactSharedModule_Initialize_MergePersonsView_Label,
                    OrderIndex = 100
                });

            // This registers a command by implementing type name only, with no view or action
            // attached. It can only be reached through its id,
            // Jalbeno.Contact.ShowContractCommand.
            registrar.RegisterCommand(new CommandConfiguration
            {
                ImplementingTypeName = "Jalbeno.Kontakt.Commands.ShowContractCommand, TS_Kontakt",
                Id = "Jalbeno.Contact.ShowContractCommand"
            });
        }
    }
}
