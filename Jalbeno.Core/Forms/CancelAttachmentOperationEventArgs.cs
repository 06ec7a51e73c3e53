/*
 * Carries the attachment an operation concerns; the Cancel flag inherited from CancelEventArgs
 * lets a handler stop that operation.
 */
using System.ComponentModel;
using Jalbeno.Core.Attachments;

namespace Jalbeno.Core.Forms
{
    public class CancelAttachmentOperationEventArgs : CancelEventArgs
    {
        public CancelAttachmentOperationEventArgs(IDataClassAttachment attachment)
        {
            Attachment = attachment;
        }

        public IDataClassAttachment Attachment { get; }
    }
}
