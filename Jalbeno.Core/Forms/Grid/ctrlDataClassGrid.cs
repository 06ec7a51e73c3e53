/*
 * A WinForms control that binds a DataGridView through a BindingSource to DataSource. Columns are
 * built by AddGridColumn when they are added to Columns, and each display column keeps its
 * IGridColumn in Tag. The cell events use that Tag to read values, write values back, style cells
 * and veto edits. ts_DataClass rows are saved by SaveRow, either when the user leaves a row with
 * smart save on or from TrySaveUnsavedData. The Delete key and the context menu both go through
 * DeleteCurrent. The footer totals are rebuilt whenever the bound list or the columns change.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using C1.Win.C1FlexGrid;
using Jalbeno.Core.FieldConverter.Settings;
using Jalbeno.DataClasses;

namespace Jalbeno.Core.Forms.Grid
{
    /// <summary>
    /// Shows a list of data objects in the configured columns. With smart save a changed row is saved when the user
    /// leaves it; deleting asks CurrentDelete first and else deletes the object.
    /// </summary>
    public class ctrlDataClassGrid : UserControl, ISupportInitialize
    {
        private readonly DataGridView m_grid;
        /// <summary>
        /// Hidden until ShowFooter is set, and UpdateFooter does no work while it is hidden.
        /// </summary>
        private readonly Label m_footer = new Label { Dock = DockStyle.Bottom, AutoSize = false, Height = 20, Visible = false };
        /// <summary>
        /// Sits between DataSource and the grid, so new-row requests and list changes come from one
        /// place.
        /// </summary>
        private readonly BindingSource m_bindingSource = new BindingSource();
        /// <summary>
        /// The caller's object as given, possibly null; Rows reads ts_DataClass items from it.
        /// </summary>
        private object m_dataSource;
        /// <summary>
        /// The requested setting, kept on its own because the grid's add-row flag stays false while
        /// there is no data source.
        /// </summary>
        private bool m_allowAddNew;

        public ctrlDataClassGrid()
        {
            Columns = new GridColumnCollection(this);
            HeaderStrip = new ToolStrip { Dock = DockStyle.Top, GripStyle = ToolStripGripStyle.Hidden, Visible = false };
            DataContextMenu = new ContextMenuStrip();
            var deleteItem = new ToolStripMenuItem(Properties.AttachmentResources.ctrlDataClassGrid_Delete);
            // The menu item and the Delete key share DeleteCurrent, so both ask the same question
            // and run the same checks.
            deleteItem.Click += (s, e) => DeleteCurrent();
            DataContextMenu.Items.Add(deleteItem);
            // Columns are never generated, and the grid removes no rows itself, so only configured
            // columns show and deletion always passes through DeleteCurrent.
            m_grid = new DataGridView
            {
                Dock = DockStyle.Fill,
                AutoGenerateColumns = false,
                RowHeadersVisible = false,
                AllowUserToDeleteRows = false,
                SelectionMode = DataGridViewSelectionMode.FullRowSelect,
                ContextMenuStrip = DataContextMenu
            };
            // Passes the request on with this control as sender, so a subscriber can supply the
            // object for a new row.
            m_bindingSource.AddingNew += (s, e) => AddingNew?.Invoke(this, e);
            m_grid.CellFormatting += GridOnCellFormatting;
            m_grid.CellParsing += GridOnCellParsing;
            m_grid.CellBeginEdit += GridOnCellBeginEdit;
            // The grid raises RowValidated after a row is left, so SaveRow's result is dropped
            // here. A failed row stays dirty for HasUnsavedData and TrySaveUnsavedData.
            m_grid.RowValidated += (s, e) =>
            {
                if (EnableSmartSave)
                    SaveRow(e.RowIndex);
            };
            m_grid.KeyDown += (s, e) =>
            {
                // The key is ignored while a cell is being edited, so that Delete still edits the
                // cell's text.
                if (e.KeyCode == Keys.Delete && !m_grid.IsCurrentCellInEditMode)
                    DeleteCurrent();
            };
            // With this handler set, a cell value that fails conversion raises no exception.
            m_grid.DataError += (s, e) => e.ThrowException = false;
            m_grid.CellContentClick += (s, e) =>
            {
                // The header row and the new-row placeholder are skipped. A ButtonAction returning
                // true marks the row's data as changed, so the row is repainted.
                if (e.RowIndex >= 0 && m_grid.Columns[e.ColumnIndex].Tag is GridColumn { ButtonAction: { } } column && !m_grid.Rows[e.RowIndex].IsNewRow
                    && column.ButtonAction(m_grid.Rows[e.RowIndex].DataBoundItem))
                    m_grid.InvalidateRow(e.RowIndex);
            };
            // Every add, remove or item change in the bound list refreshes the totals.
            m_bindingSource.ListChanged += (s, e) => UpdateFooter();
            // WinForms docks the last-added controls first, so the header strip and footer claim
            // their edges before the Fill grid takes the space left.
            Controls.Add(m_grid);
            Controls.Add(HeaderStrip);
            Controls.Add(m_footer);
        }

        public event AddingNewEventHandler AddingNew;

        public event EventHandler<DeleteDataEventArgs> CurrentDelete;

        public event EventHandler<AfterSaveEventArgs> AfterChanged;

        public GridColumnCollection Columns { get; }

        public ToolStrip HeaderStrip { get; }

        public ContextMenuStrip DataContextMenu { get; }

        public DataGridView Grid => m_grid;

        public bool AllowAddNew
        {
            get => m_allowAddNew;
            set
            {
                m_allowAddNew = value;
                // Adding rows is offered only when a data source is bound. Example: AllowAddNew
                // true with DataSource null leaves the grid's flag false until a source is set.
                m_grid.AllowUserToAddRows = value && m_dataSource != null;
            }
        }

        public bool AllowEditing
        {
            get => !m_grid.ReadOnly;
            // AllowEditing and ReadOnly write the same grid flag, with opposite meanings.
            set => m_grid.ReadOnly = !value;
        }

        public bool AllowDelete { get; set; }

        public bool EnableSmartSave { get; set; }

        public bool EnableDefaultCancelDialog { get; set; }

        public bool ExtendLastColumn { get; set; }

        public string DeleteQuestion { get; set; }

        /// <summary>
        /// The caption at the start of the header strip.
        /// </summary>
        public string ToolbarCaption { get; set; }

        public int TopRowIndex
        {
            get => m_grid.FirstDisplayedScrollingRowIndex;
            set
            {
                // Values outside the row range are ignored, so on an empty grid every value is
                // ignored.
                if (value >= 0 && value < m_grid.Rows.Count)
                    m_grid.FirstDisplayedScrollingRowIndex = value;
            }
        }

        public bool MultiSelect
        {
            get => m_grid.MultiSelect;
            set => m_grid.MultiSelect = value;
        }

        public object DataSource
        {
            get => m_dataSource;
            set
            {
                m_dataSource = value;
                // The grid is unbound first, so it drops its old rows before the binding source
                // switches lists.
                m_grid.DataSource = null;
                // A null source becomes an empty list, so the binding source still has a list for
                // GetTotal and the footer.
                m_bindingSource.DataSource = value ?? (object)new List<object>();
                if (value != null)
                    m_grid.DataSource = m_bindingSource;
                // Reapplies the stored flag so that AllowUserToAddRows reflects whether the new
                // source is null.
                AllowAddNew = m_allowAddNew;
            }
        }

        /// <summary>
        /// Null when there is no current row or the current row is the new-row placeholder.
        /// </summary>
        public object Current => m_grid.CurrentRow == null || m_grid.CurrentRow.IsNewRow ? null : m_grid.CurrentRow.DataBoundItem;

        /// <summary>
        /// Gives a list built at the time of the call, in row order, not in click order, and
        /// without the placeholder row.
        /// </summary>
        public IEnumerable SelectedRows => m_grid.SelectedRows.Cast<DataGridViewRow>().Where(r => !r.IsNewRow).OrderBy(r => r.Index).Select(r => r.DataBoundItem).ToList();

        public bool IsEditing => m_grid.IsCurrentCellInEditMode;

        public bool ReadOnly
        {
            get => m_grid.ReadOnly;
            set => m_grid.ReadOnly = value;
        }

        /// <summary>
        /// A footer under the grid shows the totals of the columns with ShowSummary.
        /// </summary>
        public bool ShowFooter
        {
            get => m_footer.Visible;
            set
            {
                m_footer.Visible = value;
                UpdateFooter();
            }
        }

        public bool EnableExcelInspiredFilters { get; set; }

        public bool ShowConditionalFormattingItem { get; set; }

        public bool ShowGroupFooter { get; set; }

        public bool ShowGroupPanel { get; set; }

        public bool AlignGroupSummaryInGroupRow { get; set; }

        public bool IsMenuVisible { get; set; }

        public bool ShowExportButton { get; set; }

        public bool AutoUpdateTotalSummary { get; set; }

        /// <summary>
        /// The sum of the column's values over all rows (empty cells count 0).
        /// </summary>
        public double GetTotal(string fieldName)
        {
            // Only the first column with the name counts, and an unknown name gives 0.
            var column = Columns.FirstOrDefault(c => c.FieldName == fieldName);
            if (column == null)
                return 0d;
            // Sums over the whole bound list. Convert uses the current culture here. Example:
            // values 2, null and 3.5 give 5.5.
            return m_bindingSource.List.Cast<object>().Select(column.GetValue).Where(v => v != null && !(v is DBNull)).Sum(v => Convert.ToDouble(v));
        }

        private void UpdateFooter()
        {
            if (!m_footer.Visible)
                return;
            // Joins "Caption: total" for each visible ShowSummary column with three spaces. N2 is
            // used when no Format is set, so 5.5 shows as "5.50".
            m_footer.Text = string.Join("   ", Columns.OfType<GridColumn>().Where(c => c.ShowSummary && c.Visible)
                .Select(c => c.Caption + ": " + GetTotal(c.FieldName).ToString(string.IsNullOrEmpty(c.Format) ? "N2" : c.Format)));
        }

        internal void ClearGridColumns()
        {
            // Only the display columns are removed; the footer then drops the cleared columns'
            // totals.
            m_grid.Columns.Clear();
            UpdateFooter();
        }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }

        /// <summary>
        /// A FlexGridEx that a designer put into the control is replaced by the control's own grid.
        /// </summary>
        protected override void OnControlAdded(ControlEventArgs e)
        {
            base.OnControlAdded(e);
            // This runs after base has raised ControlAdded, so subscribers still see the add
            // before the control is removed.
            if (e.Control is C1FlexGrid)
                Controls.Remove(e.Control);
        }

        public bool HasUnsavedData()
        {
            // Only ts_DataClass items of the data source count. A deleted object does not count as
            // unsaved, even when it is dirty.
            return IsEditing || Rows().Any(o => o.IsDirty && !o.IsDeleted);
        }

        public bool FinishEditing(bool cancel = false)
        {
            if (cancel)
                return m_grid.CancelEdit();
            // EndEdit commits the open cell, and Validate runs the control's validation; both must
            // succeed.
            return m_grid.EndEdit() && Validate();
        }

        public bool TrySaveUnsavedData()
        {
            if (!FinishEditing())
                return false;

            // Pushes a pending row edit into its object before the rows are saved.
            m_bindingSource.EndEdit();
            // Saves stop at the first failure, and rows saved before it stay saved. The
            // placeholder row has no ts_DataClass and counts as success.
            for (var i = 0; i < m_grid.Rows.Count; i++)
            {
                if (!SaveRow(i))
                    return false;
            }
            return true;
        }

        public void AutoSizeColumns()
        {
            m_grid.AutoResizeColumns(DataGridViewAutoSizeColumnsMode.AllCells);
        }

        public List<FlexGridColumnSettings> GetColumnSettings()
        {
            // Captures name, width, display position and visibility, which ApplyColumnSettings
            // restores by Name.
            return m_grid.Columns.Cast<DataGridViewColumn>()
                         .Select(c => new FlexGridColumnSettings { Name = c.Name, Width = c.Width, Index = c.DisplayIndex, Visible = c.Visible })
                         .ToList();
        }

        public void ApplyColumnSettings(List<FlexGridColumnSettings> settings)
        {
            if (settings == null)
                return;

            // Applying the settings in ascending Index builds the saved order from the left. Names
            // with no column are skipped. An index past the column count keeps the column where it
            // is but still applies its width and visibility.
            foreach (var setting in settings.OrderBy(s => s.Index))
            {
                var column = m_grid.Columns[setting.Name];
                if (column == null)
                    continue;
                column.Width = setting.Width;
                column.Visible = setting.Visible;
                if (setting.Index < m_grid.Columns.Count)
                    column.DisplayIndex = setting.Index;
            }
        }

        internal void AddGridColumn(IGridColumn column)
        {
            DataGridViewColumn gridColumn;
            // A lookup with a DynamicDataSource falls through to the later branches. The branches
            // are tested in order, so a bool column with a ButtonAction becomes a button.
            if (column is LookupGridColumn lookup && lookup.Configuration.DynamicDataSource == null)
            {
                // Only DisplayMember is passed on, so cell values are matched against the items
                // themselves. With display style Nothing the cell shows no drop-down arrow until
                // it is edited.
                var comboColumn = new DataGridViewComboBoxColumn { DisplayMember = lookup.Configuration.DisplayMember, DisplayStyle = DataGridViewComboBoxDisplayStyle.Nothing };
                foreach (var item in lookup.Configuration.DataSource ?? new object[0])
                    comboColumn.Items.Add(item);
                gridColumn = comboColumn;
            }
            else if (column is UnboundImageGridColumn)
            {
                gridColumn = new DataGridViewImageColumn { ImageLayout = DataGridViewImageCellLayout.Zoom };
                // A row without an image shows nothing rather than the grid's "no image" glyph.
                gridColumn.DefaultCellStyle.NullValue = null;
            }
            else if (column is GridColumn { ButtonAction: { } })
            {
                gridColumn = new DataGridViewButtonColumn();
            }
            else if (column.DataType == typeof(bool))
            {
                gridColumn = new DataGridViewCheckBoxColumn();
            }
            else
            {
                gridColumn = new DataGridViewTextBoxColumn();
            }

            gridColumn.Name = column.FieldName;
            gridColumn.HeaderText = column.Caption;
            gridColumn.Tag = column;
            // An image column is typed as Image whatever its DataType is.
            gridColumn.ValueType = column is UnboundImageGridColumn ? typeof(System.Drawing.Image) : column.DataType;
            // A width of zero or less keeps the grid's default width.
            if (column.Width > 0)
                gridColumn.Width = column.Width;
            // Columns with a getter and image columns stay unbound. CellFormatting supplies their
            // values, and CellParsing writes back those with a getter.
            if (!(column is GridColumn { HasGetter: true }) && !(column is UnboundImageGridColumn))
                gridColumn.DataPropertyName = column.FieldName;
            // Visibility and format come only from GridColumn; other IGridColumn types keep the
            // defaults.
            if (column is GridColumn plain)
            {
                gridColumn.Visible = plain.Visible;
                gridColumn.DefaultCellStyle.Format = plain.Format;
            }
            m_grid.Columns.Add(gridColumn);
            // A new ShowSummary column must appear in the footer.
            UpdateFooter();
        }

        private IEnumerable<ts_DataClass> Rows()
        {
            // A null or non-enumerable source gives no rows, and items that are not ts_DataClass
            // are skipped.
            return (m_dataSource as IEnumerable)?.OfType<ts_DataClass>() ?? Enumerable.Empty<ts_DataClass>();
        }

        private bool SaveRow(int rowIndex)
        {
            // An index outside the rows, such as -1, counts as nothing to save.
            if (rowIndex < 0 || rowIndex >= m_grid.Rows.Count)
                return true;

            var data = m_grid.Rows[rowIndex].DataBoundItem as ts_DataClass;
            // The placeholder row, other object types, deleted objects and unchanged objects count
            // as success without saving.
            if (data == null || data.IsDeleted || !data.IsDirty)
                return true;

            // A failed save shows its message only with EnableDefaultCancelDialog, and otherwise
            // returns false silently. AfterChanged is raised only after a successful save.
            if (!data.Save(out var message))
            {
                if (EnableDefaultCancelDialog)
                    MessageBox.Show(message, Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }

            AfterChanged?.Invoke(this, new AfterSaveEventArgs(data));
            return true;
        }

        /// <summary>
        /// Deletes the current row: CurrentDelete may do it itself; else the object is deleted.
        /// </summary>
        public bool DeleteCurrent()
        {
            var data = Current;
            if (!AllowDelete || data == null)
                return false;

            // Any answer but Yes cancels; an empty DeleteQuestion asks nothing.
            if (!string.IsNullOrEmpty(DeleteQuestion) && MessageBox.Show(DeleteQuestion, Text, MessageBoxButtons.YesNo) != DialogResult.Yes)
                return false;

            var args = new DeleteDataEventArgs(data);
            CurrentDelete?.Invoke(this, args);
            // A handler that sets Handled decides Success itself. Otherwise an object that is new
            // or not a ts_DataClass is only removed from the list, and any other object is removed
            // only after Delete succeeds.
            if (!args.Handled)
                args.Success = !(data is ts_DataClass dataClass) || dataClass.IsNew || dataClass.Delete();

            if (args.Success)
                m_bindingSource.Remove(data);
            return args.Success;
        }

        private void GridOnCellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            var column = m_grid.Columns[e.ColumnIndex].Tag as IGridColumn;
            // Header cells, untagged columns and the placeholder row keep the grid's own
            // formatting.
            if (e.RowIndex < 0 || column == null || e.RowIndex >= m_grid.Rows.Count || m_grid.Rows[e.RowIndex].IsNewRow)
                return;

            // The row style applies to bound columns too, because it is set before the getter
            // check. An empty color keeps the current one.
            var style = (column as GridColumn)?.FontStyleAndColor?.Invoke(m_grid.Rows[e.RowIndex].DataBoundItem);
            if (style.HasValue)
            {
                if (!style.Value.Colors.BackColor.IsEmpty)
                    e.CellStyle.BackColor = style.Value.Colors.BackColor;
                if (!style.Value.Colors.ForeColor.IsEmpty)
                    e.CellStyle.ForeColor = style.Value.Colors.ForeColor;
                // A new Font is built on each formatting call, from the cell's font or else the
                // grid's font.
                e.CellStyle.Font = new System.Drawing.Font(e.CellStyle.Font ?? m_grid.Font, style.Value.FontStyle);
            }
            // Bound columns keep the value the grid read through DataPropertyName.
            if (column is GridColumn { HasGetter: false })
                return;

            e.Value = column.GetValue(m_grid.Rows[e.RowIndex].DataBoundItem);
            // Only strings outside check-box columns are marked as final. Other values still go
            // through the column's Format, so a getter returning 3.5 with "N2" shows "3.50".
            e.FormattingApplied = !(m_grid.Columns[e.ColumnIndex] is DataGridViewCheckBoxColumn) && e.Value is string;
        }

        private void GridOnCellParsing(object sender, DataGridViewCellParsingEventArgs e)
        {
            var column = m_grid.Columns[e.ColumnIndex].Tag as GridColumn;
            if (column == null || !column.HasGetter)
                return;

            // The raw edited value goes straight to the column's setter. ParsingApplied stops the
            // grid from converting and storing it again.
            column.SetValue(m_grid.Rows[e.RowIndex].DataBoundItem, e.Value);
            e.ParsingApplied = true;
        }

        private void GridOnCellBeginEdit(object sender, DataGridViewCellCancelEventArgs e)
        {
            var column = m_grid.Columns[e.ColumnIndex].Tag as IGridColumn;
            // The new-row placeholder is always editable because it has no object yet. Any other
            // row is vetoed by IsEditable.
            if (column != null && !m_grid.Rows[e.RowIndex].IsNewRow && !column.IsEditable(m_grid.Rows[e.RowIndex].DataBoundItem))
                e.Cancel = true;
        }
    }
}
