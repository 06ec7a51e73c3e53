/*
 * Adds to the attachment picture viewer controller a way to load a travel step's attachments.
 */
using Jalbeno.DataClasses;

namespace Jalbeno.Core.Forms
{
    public interface ITravelStepAttachmentPictureViewerController : IAttachmentPictureViewerController
    {
        void LoadAttachments(ts_DataTravelStep travelStep);
    }
}
