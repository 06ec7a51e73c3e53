/*
 * Shows attachments in a grid. Column 0 is the read-only original file name, and each further
 * column maps by index to an entry of AdditionalColumns. Editing a cell writes the value back
 * through that column and saves the attachment through the controller. The toolbar adds a file
 * chosen in a dialog and deletes the current row after a yes/no question, both through the
 * controller. QueryIsAttachmentEditable lets subscribers veto edits, and the internal On methods
 * raise the added, saved and deleted events.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Jalbeno.Core.Attachments;
using Jalbeno.Core.Forms.FilePreview;
using Jalbeno.Core.Forms.Grid;

namespace Jalbeno.Core.Forms
{
    /// <summary>
    /// Lists the attachments its controller loads, with the controller's additional columns; adds, saves and deletes
    /// through the controller.
    /// </summary>
    public class AttachmentPictureViewer : UserControl
    {
        private readonly IMessageService m_messageService;
        private readonly IAttachmentPictureViewerController m_controller;
        private readonly DataGridView m_grid;
        private IList<IDataClassAttachment> m_data = new List<IDataClassAttachment>();
        private IList<IGridColumn> m_additionalColumns = new List<IGridColumn>();
        /// <summary>
        /// True while RereadData fills rows, so CellValueChanged does not write back and save the
        /// values being loaded.
        /// </summary>
        private bool m_filling;

        public AttachmentPictureViewer(IMessageService messageService, IAttachmentPictureViewerController controller, IEnumerable<IFilePreviewHandler> filePreviewHandlers)
        {
            m_messageService = messageService;
            m_controller = controller;
            m_grid = new DataGridView
            {
                Dock = DockStyle.Fill,
                AllowUserToAddRows = false,
                AllowUserToDeleteRows = false,
                RowHeadersVisible = false,
                SelectionMode = DataGridViewSelectionMode.FullRowSelect
            };
            m_grid.CellValueChanged += GridOnCellValueChanged;
            m_grid.CellBeginEdit += GridOnCellBeginEdit;
            Controls.Add(m_grid);

            var strip = new ToolStrip { Dock = DockStyle.Top };
            strip.Items.Add(Properties.AttachmentResources.AttachmentPictureViewer_Add, null, (s, e) => AddFromFileDialog());
            strip.Items.Add(Properties.AttachmentResources.AttachmentPictureViewer_Delete, null, (s, e) => DeleteSelected());
            Controls.Add(strip);

            // BuildColumns runs after the controller is attached and ends by filling rows from
            // whatever Data holds at that point.
            m_controller.AttachToAttachmentPictureViewer(this);
            BuildColumns();
        }

        public event EventHandler<AttachmentOperationEventArgs> AttachmentAdded;

        public event EventHandler<AttachmentOperationEventArgs> AttachmentDeleted;

        public event EventHandler<AttachmentOperationEventArgs> AttachmentSaved;

        public event EventHandler<CancelAttachmentOperationEventArgs> QueryIsAttachmentEditable;

        public IList<IDataClassAttachment> Data
        {
            get => m_data;
            set
            {
                // A null list is replaced by an empty one, so m_data is not null and RereadData
                // can enumerate it.
                m_data = value ?? new List<IDataClassAttachment>();
                RereadData();
            }
        }

        public IList<IGridColumn> AdditionalColumns
        {
            get => m_additionalColumns;
            set
            {
                // Null becomes an empty list, and the whole grid, columns and rows, is rebuilt.
                m_additionalColumns = value ?? new List<IGridColumn>();
                BuildColumns();
            }
        }

        /// <summary>
        /// The grid's text of each attachment: file name first, then the additional columns.
        /// </summary>
        public DataGridView Grid => m_grid;

        /// <summary>
        /// Raises QueryIsAttachmentEditable with a new args object. Any handler setting Cancel
        /// makes this false; with no handlers it is true.
        /// </summary>
        public bool IsAttachmentEditable(IDataClassAttachment attachment)
        {
            var args = new CancelAttachmentOperationEventArgs(attachment);
            QueryIsAttachmentEditable?.Invoke(this, args);
            return !args.Cancel;
        }

        public void RereadData()
        {
            m_filling = true;
            try
            {
                // Rows are rebuilt from scratch. Each row's Tag holds its attachment, which the
                // edit, value-change and delete handlers read back.
                m_grid.Rows.Clear();
                foreach (var attachment in m_data)
                {
                    var values = new List<object> { attachment.OriginalFileName };
                    // Values follow the column order that BuildColumns creates: the file name
                    // first, then one value per additional column.
                    values.AddRange(m_additionalColumns.Select(c => c.GetValue(attachment)));
                    var index = m_grid.Rows.Add(values.ToArray());
                    m_grid.Rows[index].Tag = attachment;
                }
            }
            finally
            {
                m_filling = false;
            }
        }

        internal void OnAttachmentAdded(IDataClassAttachment attachment) => AttachmentAdded?.Invoke(this, new AttachmentOperationEventArgs(attachment));

        internal void OnAttachmentSaved(IDataClassAttachment attachment) => AttachmentSaved?.Invoke(this, new AttachmentOperationEventArgs(attachment));

        internal void OnAttachmentDeleted(IDataClassAttachment attachment) => AttachmentDeleted?.Invoke(this, new AttachmentOperationEventArgs(attachment));

        private void BuildColumns()
        {
            // Column 0 is always the file name, so additional column i sits at grid column i + 1.
            // Both edit handlers rely on this offset.
            m_grid.Columns.Clear();
            m_grid.Columns.Add(new DataGridViewTextBoxColumn { Name = "#FileName#", HeaderText = Properties.AttachmentResources.AttachmentPictureViewer_FileNameColumn, ReadOnly = true, Width = 200 });
            foreach (var column in m_additionalColumns)
            {
                // Only exactly bool gets a check box. A bool? column gets a text box whose
                // ValueType is bool.
                DataGridViewColumn gridColumn = column.DataType == typeof(bool) ? new DataGridViewCheckBoxColumn() : (DataGridViewColumn)new DataGridViewTextBoxColumn();
                gridColumn.Name = column.FieldName;
                gridColumn.HeaderText = column.Caption;
                // Nullable types are unwrapped, so int? gives ValueType int.
                gridColumn.ValueType = Nullable.GetUnderlyingType(column.DataType) ?? column.DataType;
                // A width of zero or less keeps the grid's default column width.
                if (column.Width > 0)
                    gridColumn.Width = column.Width;
                m_grid.Columns.Add(gridColumn);
            }
            // Rows are refilled because clearing the columns discards the existing cell values.
            RereadData();
        }

        private void GridOnCellBeginEdit(object sender, DataGridViewCellCancelEventArgs e)
        {
            var attachment = (IDataClassAttachment)m_grid.Rows[e.RowIndex].Tag;
            // Editing is refused on the file name column, when the column says the attachment is
            // not editable, or when a QueryIsAttachmentEditable handler cancels. The checks
            // short-circuit in that order.
            e.Cancel = e.ColumnIndex == 0 || !m_additionalColumns[e.ColumnIndex - 1].IsEditable(attachment) || !IsAttachmentEditable(attachment);
        }

        private void GridOnCellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            // Skips loads by RereadData, header events with row index -1, and the file name
            // column.
            if (m_filling || e.RowIndex < 0 || e.ColumnIndex < 1)
                return;

            var attachment = (IDataClassAttachment)m_grid.Rows[e.RowIndex].Tag;
            // Writes the new cell value through the matching column, then saves the attachment
            // through the controller. The grid is not reread here.
            m_additionalColumns[e.ColumnIndex - 1].SetValue(attachment, m_grid.Rows[e.RowIndex].Cells[e.ColumnIndex].Value);
            m_controller.SaveAttachment(attachment);
        }

        private void AddFromFileDialog()
        {
            using (var dialog = new OpenFileDialog())
            {
                // Only a confirmed dialog passes the chosen path to the controller; the dialog is
                // disposed either way.
                if (dialog.ShowDialog(this) == DialogResult.OK)
                    m_controller.AddAttachment(dialog.FileName);
            }
        }

        private void DeleteSelected()
        {
            // Uses the row holding the current cell, not every selected row. No current row, or a
            // row whose Tag is not an attachment, does nothing.
            var attachment = m_grid.CurrentRow?.Tag as IDataClassAttachment;
            if (attachment == null)
                return;

            // The question inserts the file name into the resource format, and only a Yes answer
            // deletes.
            if (m_messageService.AskYesNoQuestion(string.Format(Properties.AttachmentResources.AttachmentPictureViewer_DeleteQuestion, attachment.OriginalFileName)) == MessageServiceResult.Yes)
                m_controller.DeleteAttachment(attachment);
        }
    }
}
