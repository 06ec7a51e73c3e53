/*
 * Edits the general fields of a note resource copy and its current borrow. Two BindingSources bind
 * the editors: one to the copy, and one to its open borrow. PageModel swaps the bound copy and
 * clears the cached borrows. UpdateBorrows then loads the borrows again, either from Load or
 * straight after the swap once the control exists, and decides which of the two borrow buttons is
 * enabled. The borrow and return handlers save their borrow at once, apart from the page's own
 * Save and RejectChanges.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;

using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Mask;

using Jalbeno.Core;
using Jalbeno.Core.Forms;
using Jalbeno.Core.InversionOfControl;
using Jalbeno.Core.Regions;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.DataClasses.Global;
using Jalbeno.Framework;
using Jalbeno.Framework.Annotations;
using Jalbeno.Library.Forms.Borrows;
using Jalbeno.Library.Forms.Properties;

namespace Jalbeno.Library.Forms.Notes
{
	public partial class NoteResourceObjectGeneralPage : XtraUserControl, INoteResourceObjectPage, ISaveableRejectableContent
	{
		/// <summary>
		/// Used only to mail attachments after a new borrow is created.
		/// </summary>
		private readonly ILibraryService m_libraryService;

		private ts_DataNoteResourceObject m_noteResourceObject;
		/// <summary>
		/// Null means the borrows are not yet loaded for the current copy, so UpdateBorrows reads
		/// them again.
		/// </summary>
		private ts_DataResourceObjectBorrow_C m_borrows;

		#region Ctor

		public NoteResourceObjectGeneralPage(ILibraryService libraryService)
		{
			m_libraryService = libraryService;

			InitializeComponent();

			// In the designer no data exists, so bindings and the condition list are skipped.
			if (DesignUtilities.InDesignMode) return;

			InitializeBindings();
			InitializeConditionDropDown();
		}

		#endregion

		private void InitializeBindings()
		{
			// Setting a type as DataSource gives the bindings a schema before any object is added.
			bsNoteResourceObject.DataSource = typeof(ts_DataNoteResourceObject);

			chkIsSetUp.DataBindings.Add("Checked", bsNoteResourceObject, nameof(ts_DataNoteResourceObject.IsArranged));
			txtName.DataBindings.Add("EditValue", bsNoteResourceObject, nameof(ts_DataNoteResourceObject.Name));
			txtValue.DataBindings.Add("EditValue", bsNoteResourceObject, nameof(ts_DataNoteResourceObject.ResourceValue));
			txtIdCode.DataBindings.Add("EditValue", bsNoteResourceObject, nameof(ts_DataNoteResourceObject.IdentificationCode));
			cboCondition.DataBindings.Add("EditValue", bsNoteResourceObject, nameof(ts_DataNoteResourceObject.Condition), true);
			chkIsInactive.DataBindings.Add("Checked", bsNoteResourceObject, nameof(ts_DataNoteResourceObject.IsInactive));
			txtNote.DataBindings.Add("EditValue", bsNoteResourceObject, nameof(ts_DataNoteResourceObject.Note));
			// The copy's own WorkVersion and ResourceType read those of its Resource. These two
			// editors are read-only in the designer.
			txtWork.DataBindings.Add("EditValue", bsNoteResourceObject, nameof(ts_DataResourceObject.WorkVersion));
			txtNoteCategory.DataBindings.Add("EditValue", bsNoteResourceObject, nameof(ts_DataNoteResourceObject.ResourceType));

			bsLastBorrow.DataSource = typeof(ts_DataResourceObjectBorrow);

			txtBorrowPerson.DataBindings.Add("EditValue", bsLastBorrow, nameof(ts_DataResourceObjectBorrow.Person));
			// Formatting is enabled, and "d" shows the start date as a short date without the
			// time.
			txtBorrowStartDate.DataBindings.Add("EditValue", bsLastBorrow, nameof(ts_DataResourceObjectBorrow.StartDate), true).FormatString = "d";
		}

		private void InitializeConditionDropDown()
		{
			// Only the Name column is shown in the drop-down.
			cboCondition.Properties.Columns.Add(new LookUpColumnInfo(nameof(ts_DataResourceObjectCondition.Name)));
			cboCondition.Properties.ShowHeader = false;
			cboCondition.Properties.NullText = string.Empty;

			cboCondition.Properties.NullValuePrompt = string.Empty;
			cboCondition.Properties.NullValuePromptShowForEmptyValue = true;
			cboCondition.Properties.DataSource = ts_evt.BasicCache.GetData_C<ts_DataResourceObjectCondition_C>(ts_BasicData.NoteResourceObjectConditions);

			EditorButtonTools.MakeNullableEditor(cboCondition);
		}

		#region IPage

		public string Caption => Resources.NoteResourceObjectGeneralPage_Caption;

		public UserControl PageControl => this;

		public object PageModel
		{
			get => m_noteResourceObject;
			set
			{
				// This is a reference comparison, so setting the same object again keeps the
				// loaded borrow state.
				if (m_noteResourceObject == (ts_DataNoteResourceObject)value)
					return;

				bsNoteResourceObject.Clear();
				m_borrows = null;
				bsLastBorrow.Clear();

				m_noteResourceObject = (ts_DataNoteResourceObject)value;
				bsNoteResourceObject.Add(m_noteResourceObject);

				// Before the control is created, the Load handler calls UpdateBorrows instead. A
				// null copy is skipped because UpdateBorrows dereferences it.
				if (Created && m_noteResourceObject != null)
					UpdateBorrows();
			}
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

		#endregion

		public int OrderIndex => 0;

		public bool IsAvailable => true;

		private void NoteResourceObjectGeneralPage_Load(object sender, EventArgs e)
		{
			if (DesignUtilities.InDesignMode) return;

			UpdateBorrows();
		}

		private void UpdateBorrows()
		{
			if (m_borrows != null) return;

			m_borrows = m_noteResourceObject.Borrows;

			// Both buttons are disabled. m_borrows stays null, so a later call tries again.
			if (m_borrows == null)
			{
				btnBorrow.Enabled = false;
				btnReturnBurrow.Enabled = false;
				return;
			}

			bsLastBorrow.Clear();
			// The open borrow is the first one without an EndDate. For example, with two ended
			// borrows and one open borrow, the open one is shown, Borrow is disabled and Return is
			// enabled.
			var activeBorrow = m_borrows.FirstOrDefault(b => !b.EndDate.HasValue);

			if (activeBorrow != null)
			{
				bsLastBorrow.Add(activeBorrow);

				btnBorrow.Enabled = false;
				btnReturnBurrow.Enabled = true;
			}
			else
			{
				btnBorrow.Enabled = true;
				btnReturnBurrow.Enabled = false;
			}
		}

		private void btnAddBorrow_Click(object sender, EventArgs e)
		{
			var borrowDlg = Dependency.Resolve<BorrowSingleScoreDialog>();

			borrowDlg.NoteResourceObject = m_noteResourceObject;

			// On cancel, no borrow is created and the buttons are unchanged.
			if (borrowDlg.ShowDialog() != DialogResult.OK) return;

			bool sendAttachmentsByMail = borrowDlg.SendAttachmentsByMail;

			// The new borrow is saved at once, without waiting for the page's Save.
			var newBorrow = m_borrows.GetNew();
			newBorrow.ResourceObjectId = m_noteResourceObject.ResourceObjectId;
			newBorrow.Person = borrowDlg.BorrowPerson;
			newBorrow.StartDate = borrowDlg.BorrowStartDate;
			newBorrow.Note = borrowDlg.Note;
			newBorrow.Save();

			bsLastBorrow.Clear();
			bsLastBorrow.Add(newBorrow);

			btnBorrow.Enabled = false;
			btnReturnBurrow.Enabled = true;

			if (sendAttachmentsByMail)
				m_libraryService.SendAttachmentsToBorrowers(new List<ts_DataNoteResourceObject> {m_noteResourceObject});
		}

		private void btnReturnBurrow_Click(object sender, EventArgs e)
		{
			// Current holds the borrow placed there by UpdateBorrows or the borrow handler. Return
			// is only enabled when one is present.
			var activeBorrow = (ts_DataResourceObjectBorrow) bsLastBorrow.Current;

			var returnDlg = Dependency.Resolve<ReturnSingleScoreBorrowDialog>();

			returnDlg.ResourceObjectBorrow = activeBorrow;

			if (returnDlg.ShowDialog() != DialogResult.OK)
			{
				// This undoes any changes the dialog made to the borrow before it was cancelled.
				activeBorrow.RejectChanges();
				return;
			}

			activeBorrow.Save();

			bsLastBorrow.Clear();

			btnBorrow.Enabled = true;
			btnReturnBurrow.Enabled = false;
		}

		#region ISaveableRejectableContent

		public OperationResult CanSave => OperationResult.Succeeded();

		public bool HasChanges
		{
			get
			{
				// EndEdit pushes pending editor values into the object, so IsDirty sees them.
				bsNoteResourceObject.EndEdit();
				// A null model counts as having no changes.
				return m_noteResourceObject?.IsDirty == true;
			}
		}

		public OperationResult Save()
		{
			try
			{
				m_noteResourceObject.Save();

				// This returns at once if the borrows were already loaded for this copy.
				UpdateBorrows();

				return OperationResult.Succeeded();
			}
			catch (Exception ex)
			{
				// Exceptions from the save are returned as a failed result instead of being
				// thrown.
				return OperationResult.Failed(null, ex);
			}
		}

		public OperationResult RejectChanges()
		{
			m_noteResourceObject.RejectChanges();
			return OperationResult.Succeeded();
		}

		#endregion
	}
}
