/*
 * Picture viewer controller for the attachments of a contract confirmation. Its only addition is a
 * typed load that passes the confirmation's ContractConfirmationId, or null when no confirmation
 * is given, to the base LoadAttachments.
 */
using Jalbeno.DataClasses.Personal;

namespace Jalbeno.Core.Services.Attachments.Forms
{
    using Jalbeno.Core.Attachments;
    using Jalbeno.Core.Forms;

    public class ContractDocumentAttachmentPictureViewerController : AttachmentPictureViewerController,
        IContractDocumentAttachmentPictureViewerController
    {
        public ContractDocumentAttachmentPictureViewerController(IContractDocumentAttachmentToolsService attachmentToolsService, IMessageService messageService)
            : base(attachmentToolsService, messageService)
        { }

        public void LoadAttachments(ts_DataContractConfirmation contractConfirmation)
        {
            LoadAttachments(contractConfirmation?.ContractConfirmationId);
        }
    }
}
