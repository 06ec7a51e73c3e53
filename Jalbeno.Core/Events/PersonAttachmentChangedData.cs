/*
 * The data of PersonAttachmentChangedEvent: the person, the attachment, and whether it was added,
 * updated or deleted.
 */
using Jalbeno.Core.Attachments;
using Jalbeno.DataClasses.Personal;

namespace Jalbeno.Core.Events
{
    public class PersonAttachmentChangedData
    {
        public ts_DataPerson Person { get; set; }

        public IDataClassAttachment Attachment { get; set; }

        public AttachmentChangeType ChangeType { get; set; }
    }
}
