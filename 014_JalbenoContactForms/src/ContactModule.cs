/*
 * Sets up the contact product: it registers the person search result controls and a mail merge
 * service, then adds the tools and management actions and the person search view with its menu and
 * toolbar entries. The declared module dependency means the contact shared module is a
 * prerequisite of this one.
 */
using Jalbeno.Core;
using Jalbeno.Core.Actions;
using Jalbeno.Core.ActionConfigurations;
using Jalbeno.Core.Commands;
using Jalbeno.Core.Forms;
using Jalbeno.Core.Forms.Interfaces;
using Jalbeno.DataClasses.Security;
using Jalbeno.Framework.Composite.Ioc;
using Jalbeno.Framework.Composite.Modularity;
using Jalbeno.Kontakt;
using Jalbeno.Kontakt.Forms.Controls;

namespace Jalbeno.Contact.Forms
{
    [JalbenoProduct(JalbenoProduct.Contact)]
    [ModuleDependency(Core.ModuleNames.ContactShared)]
    public class ContactModule : IModule
    {
        public void RegisterTypes(IContainerRegistry containerRegistry)
        {
            // Three result controls share IPersonSearchResultsControl and are told apart by their
            // type names as keys.
            containerRegistry.Register<IPersonSearchResultsControl, ctrlPersSearchResultsGridView>(
                nameof(ctrlPersSearchResultsGridView));
            containerRegistry.Register<IPersonSearchResultsControl, ctrlPersSearchResultsLayoutView>(
                nameof(ctrlPersSearchResultsLayoutView));
            containerRegistry.Register<IPersonSearchResultsControl, ctrlPersSearchResultsPrintPreview>(
                nameof(ctrlPersSearchResultsPrintPreview));
            // Mail merge is a singleton, so every resolve returns the same service instance.
            containerRegistry.RegisterSingleton<IMailMergeService, MailMergeService>();
        }

        public void OnInitialized(IContainerProvider containerProvider)
        {
            var registrar = containerProvider.Resolve<IRegistrar>();
            // The top-level tools and management actions are registered before the management
            // child action below.
            registrar.RegisterAction(new ToolsActionConfiguration());
            registrar.RegisterAction(new ManagementActionConfiguration());
            // OrderIndex 1 places person search early in the management menu, and 302 places it on
            // the main toolbar; both entries use the same label and icon.
            registrar
                .RegisterView(
                    new ViewConfiguration
                    {
                        Id = "jalbeno.contact.searchpersonsview",
                        ImplementingType = "Jalbeno.Kontakt.Forms.frmPersSuche, TS_Kontakt",
                        SingleInstance = true
                    })
                .WithCommand(new ShowViewCommandConfiguration {Id = "jalbeno.contact.showsearchpersonsview"})
                .AsAction(
                    new ManagementChildActionConfiguration
                    {
                        Id = "mainmenu.management.searchpersons",
                        LabelId = "mainmenu_management_searchpersons",
                        OrderIndex = 1,
                        IconId = nameof(Icons.PersonsSearch)
                    })
                .AsAction(
                    new MainToolbarActionConfiguration
                    {
                        Id = "maintoolbar.searchpersons",
                        LabelId = "mainmenu_management_searchpersons",
                        OrderIndex = 302,
                        IconId = nameof(Icons.PersonsSearch)
                    });
        }
    }
}
