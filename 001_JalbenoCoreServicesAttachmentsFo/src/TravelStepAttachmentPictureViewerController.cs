/*
 * Adapts the shared picture viewer controller to travel steps: a travel-step tools service goes to
 * the base, and attachments load by TravelStepId.
 */
using Jalbeno.Core.Attachments;
using Jalbeno.Core.Forms;
using Jalbeno.DataClasses;

namespace Jalbeno.Core.Services.Attachments.Forms
{
    public class TravelStepAttachmentPictureViewerController : AttachmentPictureViewerController, ITravelStepAttachmentPictureViewerController
    {
        public TravelStepAttachmentPictureViewerController(ITravelStepAttachmentToolsService attachmentToolsService, IMessageService messageService) : base(attachmentToolsService, messageService)
        {
        }

        public void LoadAttachments(ts_DataTravelStep travelStep)
        {
            // A null travel step passes a null id to the base instead of throwing.
            base.LoadAttachments(travelStep?.TravelStepId);
        }
    }
}
