/*
 * Adds loading of the attachments belonging to an order.
 */
using Jalbeno.DataClasses.Budget;

namespace Jalbeno.Core.Forms
{
    public interface IOrderAttachmentPictureViewerController : IAttachmentPictureViewerController
    {
        void LoadAttachments(ts_DataOrder order);
    }
}
