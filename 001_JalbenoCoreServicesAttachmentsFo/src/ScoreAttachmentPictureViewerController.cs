/*
 * Adapts the shared picture viewer controller to score resource objects: it hands a score-specific
 * tools service to the base and loads attachments by ResourceObjectId.
 */
using Jalbeno.Core.Attachments;
using Jalbeno.Core.Forms;
using Jalbeno.DataClasses.Dispo;

namespace Jalbeno.Core.Services.Attachments.Forms
{
    public class ScoreAttachmentPictureViewerController : AttachmentPictureViewerController, IScoreAttachmentPictureViewerController
    {
        public ScoreAttachmentPictureViewerController(IScoreAttachmentToolsService attachmentToolsService, IMessageService messageService) : base(attachmentToolsService, messageService)
        {
        }

        public void LoadAttachments(ts_DataNoteResourceObject noteResourceObject)
        {
            // A null object forwards a null id rather than throwing.
            base.LoadAttachments(noteResourceObject?.ResourceObjectId);
        }
    }
}
