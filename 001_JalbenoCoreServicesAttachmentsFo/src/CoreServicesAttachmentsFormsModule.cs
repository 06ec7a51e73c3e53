/*
 * Registers the eight attachment picture viewer controllers with the container, one interface
 * mapped to one class, so each can be resolved by its interface. The ModuleDependency attribute
 * names CoreServicesAttachmentsModule as the module this one depends on. OnInitialized does
 * nothing, so registration is this module's whole effect.
 */
namespace Jalbeno.Core.Services.Attachments.Forms
{
    using Framework.Annotations;
    using Jalbeno.Core.Forms;
    using Framework.Composite.Ioc;
    using Framework.Composite.Modularity;

    [ModuleDependency("CoreServicesAttachmentsModule")]
    [UsedImplicitly]
    public class CoreServicesAttachmentsFormsModule : IModule
    {
        public void RegisterTypes(IContainerRegistry containerRegistry)
        {
            // Resolving a controller also resolves its constructor arguments: its own attachment
            // tools service interface and IMessageService, and for the person controller an
            // IEventAggregator as well.
            containerRegistry.Register<IPersonAttachmentPictureViewerController, PersonAttachmentPictureViewerController>();
            containerRegistry.Register<IProductionAttachmentPictureViewerController, ProductionAttachmentPictureViewerController>();
            containerRegistry.Register<IStageAttachmentPictureViewerController, StageAttachmentPictureViewerController>();
            containerRegistry.Register<IScoreAttachmentPictureViewerController, ScoreAttachmentPictureViewerController>();
            containerRegistry.Register<IInstrumentAttachmentPictureViewerController, InstrumentAttachmentPictureViewerController>();
            containerRegistry.Register<ITravelStepAttachmentPictureViewerController, TravelStepAttachmentPictureViewerController>();
            containerRegistry.Register<IOrderAttachmentPictureViewerController, OrderAttachmentPictureViewerController>();
            containerRegistry.Register<IContractDocumentAttachmentPictureViewerController, ContractDocumentAttachmentPictureViewerController>();
        }

        public void OnInitialized(IContainerProvider containerProvider)
        {
        }
    }
}
