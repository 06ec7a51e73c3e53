/*
 * Hosts an attachment picture viewer as a tab page for a note resource object. The constructor
 * stores the services, and the page's Load handler builds the viewer from them, docks it and asks
 * the controller to load the attachments of the object set through PageModel. Because that happens
 * at Load time, PageModel has to be assigned before the control is first shown. The closing and
 * refresh hooks do nothing, and IsAvailable depends on whether the controller reports the
 * attachment service as available.
 */
using Jalbeno.Core;
using Jalbeno.Core.Forms;
using Jalbeno.Core.Forms.FilePreview;
using Jalbeno.Core.Regions;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.Library.Forms.Properties;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;

namespace Jalbeno.Library.Forms.Notes
{
    public class NoteResourceObjectAttachmentsPage : DevExpress.XtraEditors.XtraUserControl, INoteResourceObjectPage
    {
        private readonly IScoreAttachmentPictureViewerController m_scoreAttachmentPictureViewerController;
        private readonly IMessageService m_messageService;
        private readonly IEnumerable<IFilePreviewHandler> m_filePreviewHandlers;

        private ts_DataNoteResourceObject m_noteResourceObject;
        private AttachmentPictureViewer m_viewer;

        private IContainer components;

        public NoteResourceObjectAttachmentsPage(IScoreAttachmentPictureViewerController scoreAttachmentPictureViewerController, IMessageService messageService, IEnumerable<IFilePreviewHandler> filePreviewHandlers)
        {
            m_scoreAttachmentPictureViewerController = scoreAttachmentPictureViewerController;
            m_messageService = messageService;
            // ToList enumerates the handlers once here, so the viewer created later gets a fixed
            // list rather than re-running a lazy sequence.
            m_filePreviewHandlers = filePreviewHandlers.ToList();
            InitializeComponent();
        }

        public string Caption => Resources.NoteResourceObjectAttachmentsPage_Caption;

        public UserControl PageControl => this;

        public object PageModel
        {
            get { return m_noteResourceObject; }
            // The cast throws InvalidCastException for any other type; null is accepted and stored
            // as is.
            set { m_noteResourceObject = (ts_DataNoteResourceObject)value; }
        }

        public void OnBeforeClosing(CancelEventArgs args)
        {
        }

        public void OnClose()
        {
        }

        public void RequestRefresh()
        {
        }

        public int OrderIndex => 30;

        public bool IsAvailable => m_scoreAttachmentPictureViewerController.IsAttachmentServiceAvailable();

        /// <summary>
        /// Building the viewer here rather than in the constructor lets PageModel be set after
        /// construction but before the page loads.
        /// </summary>
        private void NoteResourceObjectAttachmentsPage_Load(object sender, EventArgs e)
        {
            // The designer cannot supply the injected services, so viewer creation and loading are
            // skipped there.
            if (DesignUtilities.InDesignMode)
                return;

            m_viewer = new AttachmentPictureViewer(m_messageService, m_scoreAttachmentPictureViewerController, m_filePreviewHandlers);
            m_viewer.Dock = DockStyle.Fill;
            Controls.Add(m_viewer);

            // Runs after the viewer is added, so whatever the controller loads has a viewer
            // already in place; a null PageModel is passed through unchanged.
            m_scoreAttachmentPictureViewerController.LoadAttachments(m_noteResourceObject);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
                components.Dispose();

            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            SuspendLayout();
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            Name = "NoteResourceObjectAttachmentsPage";
            Size = new System.Drawing.Size(459, 277);
            Load += NoteResourceObjectAttachmentsPage_Load;
            ResumeLayout(false);
        }
    }
}
