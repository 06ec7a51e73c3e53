/*
 * Adds loading of the attachments belonging to a contract confirmation.
 */
using Jalbeno.DataClasses.Personal;

namespace Jalbeno.Core.Forms
{
    public interface IContractDocumentAttachmentPictureViewerController : IAttachmentPictureViewerController
    {
        void LoadAttachments(ts_DataContractConfirmation contractConfirmation);
    }
}
