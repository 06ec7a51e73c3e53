/*
 * Adds loading of the attachments belonging to a note resource object.
 */
using Jalbeno.DataClasses.Dispo;

namespace Jalbeno.Core.Forms
{
    public interface IScoreAttachmentPictureViewerController : IAttachmentPictureViewerController
    {
        void LoadAttachments(ts_DataNoteResourceObject noteResourceObject);
    }
}
