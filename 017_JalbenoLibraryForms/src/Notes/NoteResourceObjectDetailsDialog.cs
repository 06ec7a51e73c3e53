/*
 * Shows a note resource object across tab pages and coordinates saving or discarding their edits.
 * The constructor wraps the tab control in a page host. On Load, available pages are sorted, given
 * the object and added. Each time the selected page changes, that page receives the object again.
 * Save validates and saves changed pages, then closes with OK. Cancel rejects edits and closes
 * with Abort. Any other close, with DialogResult still Cancel, asks whether to save and can keep
 * the form open.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Jalbeno.Core;
using Jalbeno.Core.Forms.Regions;
using Jalbeno.Core.Regions;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.Framework.Extensions;

namespace Jalbeno.Library.Forms.Notes
{
    public partial class NoteResourceObjectDetailsDialog : DevExpress.XtraEditors.XtraForm
    {
        private readonly IEnumerable<INoteResourceObjectPage> m_pages;
        private readonly IMessageService m_messageService;
        private ts_DataNoteResourceObject m_noteResourceObject;
        private readonly IPageHost m_pageHost;

        public NoteResourceObjectDetailsDialog(IEnumerable<INoteResourceObjectPage> pages, IMessageService messageService)
        {
            // Copied to a list so later enumeration does not re-run the caller's query.
            m_pages = pages.ToList();
            m_messageService = messageService;

            InitializeComponent();

            // In the designer the page host is never created and stays null; Load checks the same
            // flag before using it.
            if (DesignUtilities.InDesignMode)
                return;

            m_pageHost = new TabControlDxPageHost(tcContent);
            m_pageHost.SelectedPageChanged += PageHostOnSelectedPageChanged;
        }

        private void PageHostOnSelectedPageChanged(object sender, EventArgs eventArgs)
        {
            // A page selected later still gets the object held now, even if NoteResourceObject was
            // replaced after Load.
            m_pageHost.SelectedPage.PageModel = NoteResourceObject;
        }

        public ts_DataNoteResourceObject NoteResourceObject
        {
            get { return m_noteResourceObject; }
            set { m_noteResourceObject = value; }
        }

        private void InitializePages(IEnumerable<INoteResourceObjectPage> pages)
        {
            // Only available pages are added, in ascending OrderIndex.
            pages = pages
                .Where(p => p.IsAvailable)
                .OrderBy(p => p.OrderIndex);

            foreach (var rgp in pages)
            {
                rgp.PageModel = m_noteResourceObject;
                m_pageHost.AddPage(rgp);
            }
        }

        private void NoteResourceObjectDetailsDialog_Load(object sender, EventArgs e)
        {
            if (DesignUtilities.InDesignMode)
                return;

            InitializePages(m_pages);
            m_pageHost.SelectedPage.PageModel = m_noteResourceObject;
        }

        private void bntSave_Click(object sender, EventArgs e)
        {
            if (!SaveDataOfPages(false))
                return;

            DialogResult = DialogResult.OK;
            Close();
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            RejectDataOfPages();
            // Abort rather than Cancel, so FormClosing does not ask to save edits that were just
            // rejected.
            DialogResult = DialogResult.Abort;
            Close();
        }

        private void RejectDataOfPages()
        {
            var saveableRejectableContents = m_pageHost.Pages.OfType<ISaveableRejectableContent>();
            foreach (var src in saveableRejectableContents)
                src.RejectChanges();
        }

        private bool SaveDataOfPages(bool askToSave)
        {
            var saveableContents = m_pageHost.Pages.OfType<ISaveableContent>().ToList();
            // When no page has changes there is nothing to check, which counts as success.
            if (!saveableContents.Any(sc => sc.HasChanges))
                return true;

            // Starts as Yes so the Save button path, which passes false, saves without asking.
            MessageServiceResult result = MessageServiceResult.Yes;
            if (askToSave)
            {
                result = m_messageService.AskYesNoCancelQuestion(Core.Properties.Resources.ViewService_SaveViewSaveChangesQuestion);
                if (result == MessageServiceResult.Cancel)
                    return false;
            }

            // Every page is checked before any is saved, so a failed check leaves nothing saved.
            foreach (var sc in saveableContents)
            {
                var checkResult = sc.CanSave;
                if (checkResult.CanceledByUser)
                    return false;

                if (!checkResult.Success)
                {
                    m_messageService.ShowError(Core.Properties.Resources.ViewService_SaveViewNotPossible.AddLine(checkResult.Message), checkResult.Error);
                    return false;
                }
            }

            // Reached only when the user answered No: edits are discarded and closing goes ahead.
            if (result != MessageServiceResult.Yes)
            {
                foreach (var src in saveableContents.OfType<ISaveableRejectableContent>())
                    src.RejectChanges();
                return true;
            }

            // A failure stops the loop, but pages saved earlier in it stay saved.
            foreach (var sc in saveableContents.Where(sc => sc.HasChanges))
            {
                var saveResult = sc.Save();
                if (saveResult.CanceledByUser)
                    return false;

                if (!saveResult.Success)
                {
                    m_messageService.ShowError(Core.Properties.Resources.ViewService_SaveViewFailed.AddLine(saveResult.Message), saveResult.Error);
                    return false;
                }
            }
            return true;
        }

        private void NoteResourceObjectDetailsDialog_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Cancel here means the form was closed without either button. A Cancel answer, a
            // failed check or a failed save keeps the form open.
            if (DialogResult == DialogResult.Cancel && !SaveDataOfPages(true))
                e.Cancel = true;
        }
    }
}
