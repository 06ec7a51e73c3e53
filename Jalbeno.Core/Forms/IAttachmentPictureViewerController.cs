using Jalbeno.Core.Attachments;

namespace Jalbeno.Core.Forms
{
    /// <summary>
    /// Loads the attachments of one data object into an AttachmentPictureViewer and adds, saves and deletes them.
    /// </summary>
    public interface IAttachmentPictureViewerController
    {
        AttachmentPictureViewer AttachmentPictureViewer { get; }

        int? AttachmentParentId { get; }

        bool AttachmentLinkRequiresOwner { get; }

        void AttachToAttachmentPictureViewer(AttachmentPictureViewer attachmentPictureViewer);

        void DetachFromAttachmentPictureViewer();

        bool IsAttachmentServiceAvailable();

        void LoadAttachments(int? attachmentParentId);

        IDataClassAttachment AddAttachment(string fileName);

        bool SaveAttachment(IDataClassAttachment attachment);

        bool DeleteAttachment(IDataClassAttachment attachment);
    }
}
