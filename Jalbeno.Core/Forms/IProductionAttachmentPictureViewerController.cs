/*
 * Adds loading of the attachments belonging to a production.
 */
using Jalbeno.DataClasses.Dispo;

namespace Jalbeno.Core.Forms
{
    public interface IProductionAttachmentPictureViewerController : IAttachmentPictureViewerController
    {
        void LoadAttachments(ts_DataProduction production);
    }
}
