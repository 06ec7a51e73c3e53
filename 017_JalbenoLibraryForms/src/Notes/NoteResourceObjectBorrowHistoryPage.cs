/*
 * Shows and edits the borrow records of a note resource object in a data-class grid, as a tab page
 * that can also save its changes. The constructor builds the designer controls and then
 * reconfigures the grid with fixed columns and add/delete turned off. When the grid loads, it
 * binds to the Borrows collection of the object given through PageModel, so PageModel must be set
 * before then. HasChanges and Save hand off to the grid's own unsaved-data tracking.
 */
using Jalbeno.Core;
using Jalbeno.Core.Forms.Grid;
using Jalbeno.Core.Regions;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.Framework;
using Jalbeno.DataClasses.Personal;
using Jalbeno.Library.Forms.Properties;
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace Jalbeno.Library.Forms.Notes
{
    public class NoteResourceObjectBorrowHistoryPage : DevExpress.XtraEditors.XtraUserControl, INoteResourceObjectPage, ISaveableContent
    {
        private ts_DataResourceObjectBorrow_C m_borrows;
        private ts_DataNoteResourceObject m_noteResourceObject;

        private IContainer components;
        private ctrlDataClassGrid dcgBorrows;
        private Jalbeno.Framework.Forms.FlexGridEx fgData;

        public NoteResourceObjectBorrowHistoryPage()
        {
            InitializeComponent();
            // Must run after InitializeComponent, because it overrides the designer's AllowDelete
            // = true and adds columns to the grid created there.
            InitializeBorrowHistoryGrid();
        }

        private void InitializeBorrowHistoryGrid()
        {
            dcgBorrows.AllowAddNew = false;
            dcgBorrows.AllowDelete = false;
            dcgBorrows.AllowEditing = true;
            dcgBorrows.EnableSmartSave = true;
            dcgBorrows.EnableDefaultCancelDialog = true;

            // The person cannot be changed in an existing row; only the dates and the note are
            // editable.
            dcgBorrows.Columns.Add(new GridColumn("Person", Resources.NoteResourceObjectBorrowHistoryPage_PersonColumnCaption, typeof(ts_DataPerson)) { AllowEditing = false });
            dcgBorrows.Columns.Add(new GridColumn("StartDate", Resources.NoteResourceObjectBorrowHistoryPage_StartDateColumnCaption, typeof(DateTime)));
            dcgBorrows.Columns.Add(new GridColumn("EndDate", Resources.NoteResourceObjectBorrowHistoryPage_EndDateColumnCaption, typeof(DateTime)));
            dcgBorrows.Columns.Add(new GridColumn("Note", Resources.NoteResourceObjectBorrowHistoryPage_NoteColumnCaption, typeof(string)));

            // New rows come from the bound collection's GetNew, so this only applies if adding is
            // turned on again, since AllowAddNew is false above.
            dcgBorrows.AddingNew += BorrowsGridOnAddingNew;
        }

        private void BorrowsGridOnAddingNew(object sender, AddingNewEventArgs e)
        {
            e.NewObject = m_borrows.GetNew();
        }

        private void dcgBorrows_Load(object sender, EventArgs e)
        {
            if (DesignUtilities.InDesignMode)
                return;

            // Throws NullReferenceException if PageModel was never assigned; the collection is
            // kept in m_borrows for the AddingNew handler.
            m_borrows = m_noteResourceObject.Borrows;
            dcgBorrows.DataSource = m_borrows;
            dcgBorrows.AutoSizeColumns();
        }

        #region INoteResourceObjectPage implementation

        public string Caption => Resources.NoteResourceObjectBorrowHistoryPage_Caption;

        public UserControl PageControl => this;

        public object PageModel
        {
            get { return m_noteResourceObject; }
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

        public int OrderIndex => 20;

        public bool IsAvailable => true;

        #endregion

        #region ISaveableContent implementation

        public OperationResult CanSave => OperationResult.Succeeded();

        public bool HasChanges => dcgBorrows.HasUnsavedData();

        /// <summary>
        /// Failed carries a null payload; any message to the user is left to the grid's own save
        /// handling.
        /// </summary>
        public OperationResult Save()
        {
            if (!dcgBorrows.TrySaveUnsavedData())
                return OperationResult.Failed(null);

            return OperationResult.Succeeded();
        }

        #endregion

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
                components.Dispose();

            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            components = new Container();
            ComponentResourceManager resources = new ComponentResourceManager(typeof(NoteResourceObjectBorrowHistoryPage));
            dcgBorrows = new ctrlDataClassGrid();
            fgData = new Jalbeno.Framework.Forms.FlexGridEx(components);
            ((ISupportInitialize)dcgBorrows).BeginInit();
            dcgBorrows.SuspendLayout();
            ((ISupportInitialize)fgData).BeginInit();
            SuspendLayout();
            // 
            // dcgBorrows
            // 
            dcgBorrows.AllowDelete = true;
            dcgBorrows.Controls.Add(fgData);
            dcgBorrows.DeleteQuestion = null;
            dcgBorrows.Dock = DockStyle.Fill;
            dcgBorrows.ExtendLastColumn = false;
            dcgBorrows.Location = new System.Drawing.Point(0, 0);
            dcgBorrows.Name = "dcgBorrows";
            dcgBorrows.Size = new System.Drawing.Size(724, 378);
            dcgBorrows.TabIndex = 1;
            dcgBorrows.Load += dcgBorrows_Load;
            // 
            // fgData
            // 
            fgData.AllowDelete = true;
            fgData.AutoGenerateColumns = false;
            fgData.ColumnInfo = "1,1,0,0,0,100,Columns:0{Width:18;Visible:False;}\t";
            fgData.Dock = DockStyle.Fill;
            fgData.HighLight = C1.Win.C1FlexGrid.HighLightEnum.WithFocus;
            fgData.KeyActionTab = C1.Win.C1FlexGrid.KeyActionEnum.MoveAcross;
            fgData.Location = new System.Drawing.Point(0, 0);
            fgData.Name = "fgData";
            fgData.ParentGrid = null;
            fgData.Rows.Count = 1;
            fgData.Rows.DefaultSize = 20;
            fgData.ShowCursor = true;
            fgData.ShowErrors = true;
            fgData.Size = new System.Drawing.Size(724, 378);
            fgData.StyleInfo = resources.GetString("fgData.StyleInfo");
            fgData.TabIndex = 0;
            fgData.UpdateAllSelected = false;
            fgData.UseExtendedMultiSelection = false;
            // 
            // NoteResourceObjectBorrowHistoryPage
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add(dcgBorrows);
            Name = "NoteResourceObjectBorrowHistoryPage";
            Size = new System.Drawing.Size(724, 378);
            ((ISupportInitialize)dcgBorrows).EndInit();
            dcgBorrows.ResumeLayout(false);
            dcgBorrows.PerformLayout();
            ((ISupportInitialize)fgData).EndInit();
            ResumeLayout(false);
        }
    }
}
