/*
 * Adds loading of the attachments belonging to a person.
 */
using Jalbeno.DataClasses.Personal;

namespace Jalbeno.Core.Forms
{
    public interface IPersonAttachmentPictureViewerController : IAttachmentPictureViewerController
    {
        void LoadAttachments(ts_DataPerson person);
    }
}
