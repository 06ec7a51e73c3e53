/*
 * Adds loading of the attachments belonging to a stage.
 */
using Jalbeno.DataClasses.Dispo;

namespace Jalbeno.Core.Forms
{
    public interface IStageAttachmentPictureViewerController : IAttachmentPictureViewerController
    {
        void LoadAttachments(ts_DataLocation stage);
    }
}
