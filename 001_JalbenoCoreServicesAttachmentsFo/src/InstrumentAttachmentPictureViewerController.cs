/*
 * Picture viewer controller for instrument resource objects. The typed LoadAttachments forwards
 * ResourceObjectId, or null when no object is given, to the base id-based load.
 */
using Jalbeno.DataClasses.Dispo;

namespace Jalbeno.Core.Services.Attachments.Forms
{
    using Jalbeno.Core.Attachments;
    using Jalbeno.Core.Forms;

    public class InstrumentAttachmentPictureViewerController : AttachmentPictureViewerController,
        IInstrumentAttachmentPictureViewerController
    {
        public InstrumentAttachmentPictureViewerController(IInstrumentAttachmentToolsService attachmentToolsService, IMessageService messageService)
            : base(attachmentToolsService, messageService)
        { }

        public void LoadAttachments(ts_DataInstrumentResourceObject instrumentResourceObject)
        {
            LoadAttachments(instrumentResourceObject?.ResourceObjectId);
        }
    }
}
