/*
 * Fills a 640 by 400 form with one AttachmentPictureViewer built from the given controller.
 * Loading waits for OnLoad, so AttachmentParentId must be set before the form is shown.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using Jalbeno.Core.Forms.FilePreview;

namespace Jalbeno.Core.Forms
{
    /// <summary>
    /// Shows the attachments of one parent in an AttachmentPictureViewer.
    /// </summary>
    public class AttachmentViewerDialog : Form
    {
        private readonly IAttachmentPictureViewerController m_controller;

        public AttachmentViewerDialog(IMessageService messageService, IAttachmentPictureViewerController controller, IEnumerable<IFilePreviewHandler> filePreviewHandlers)
        {
            m_controller = controller;
            Size = new System.Drawing.Size(640, 400);
            Controls.Add(new AttachmentPictureViewer(messageService, controller, filePreviewHandlers) { Dock = DockStyle.Fill });
        }

        public int? AttachmentParentId { get; set; }

        protected override void OnLoad(System.EventArgs e)
        {
            base.OnLoad(e);
            m_controller.LoadAttachments(AttachmentParentId);
        }

        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            // Clears the controller's viewer reference, so later controller calls skip the closed
            // viewer.
            m_controller.DetachFromAttachmentPictureViewer();
            base.OnFormClosed(e);
        }
    }
}
