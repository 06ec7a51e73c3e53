/*
 * Binds each attachment service interface to one shared instance, and each instance stores its
 * rows under its own parent table. Most interfaces share the general AttachmentToolsService with a
 * different table name. Score and resource attachments get subclasses that add lookups by their
 * data objects.
 */
using Jalbeno.Core.Attachments;
using Jalbeno.Framework.Composite.Ioc;
using Jalbeno.Framework.Composite.Modularity;

namespace Jalbeno.Core.Services.Attachments
{
    /// <summary>
    /// Registers the attachment tools services, each storing the attachments of the rows of its table.
    /// </summary>
    public class CoreServicesAttachmentsModule : IModule
    {
        public void RegisterTypes(IContainerRegistry containerRegistry)
        {
            containerRegistry.RegisterInstance<IPersonAttachmentToolsService>(new AttachmentToolsService("ts_person"));
            containerRegistry.RegisterInstance<IProductionAttachmentToolsService>(new AttachmentToolsService("ts_production"));
            containerRegistry.RegisterInstance<IStageAttachmentToolsService>(new AttachmentToolsService("ts_location"));
            // The score service below is also built on ts_resourceobject, so the two services read
            // and write the same rows.
            containerRegistry.RegisterInstance<IInstrumentAttachmentToolsService>(new AttachmentToolsService("ts_resourceobject"));
            containerRegistry.RegisterInstance<ITravelStepAttachmentToolsService>(new AttachmentToolsService("ts_travelstep"));
            containerRegistry.RegisterInstance<IOrderAttachmentToolsService>(new AttachmentToolsService("ts_order"));
            containerRegistry.RegisterInstance<IContractDocumentAttachmentToolsService>(new AttachmentToolsService("ts_contractconfirmation"));
            containerRegistry.RegisterInstance<IScoreAttachmentToolsService>(new ScoreAttachmentToolsService());
            containerRegistry.RegisterInstance<IResourceAttachmentToolsService>(new ResourceAttachmentToolsService());
        }

        public void OnInitialized(IContainerProvider containerProvider)
        {
        }
    }
}
