/*
 * Event data carrying the attachment that an add, save or delete in the attachment viewer
 * concerns.
 */
using System;
using Jalbeno.Core.Attachments;

namespace Jalbeno.Core.Forms
{
    public class AttachmentOperationEventArgs : EventArgs
    {
        public AttachmentOperationEventArgs(IDataClassAttachment attachment)
        {
            Attachment = attachment;
        }

        public IDataClassAttachment Attachment { get; }
    }
}
