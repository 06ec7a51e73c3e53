/*
 * Adds loading of the attachments belonging to an instrument resource object.
 */
using Jalbeno.DataClasses.Dispo;

namespace Jalbeno.Core.Forms
{
    public interface IInstrumentAttachmentPictureViewerController : IAttachmentPictureViewerController
    {
        void LoadAttachments(ts_DataInstrumentResourceObject instrumentResourceObject);
    }
}
