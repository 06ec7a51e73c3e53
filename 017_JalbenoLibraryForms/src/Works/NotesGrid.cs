using System;
using System.Windows.Forms;
using C1.Win.C1FlexGrid;

namespace Jalbeno.Library.Forms.Works
{
    /// <summary>
    /// The grid of the score parts of a work version: a cell is edited in a text box over it (typing or F2 starts,
    /// Enter ends, Escape cancels); moving to another cell may be refused by BeforeRowColChange.
    /// </summary>
    public class NotesGrid : C1FlexGrid
    {
        private TextBox m_editor;
        private int m_editRow, m_editCol;

        public NotesGrid()
        {
            AfterRowColChange += (s, e) => RowColChange?.Invoke(this, EventArgs.Empty);
        }

        public event RangeEventHandler BeforeRowColChange;

        public event EventHandler RowColChange;

        public event RowColEventHandler BeforeEdit;

        public event RowColEventHandler AfterEdit;

        public event ValidateEditEventHandler ValidateEdit;

        public bool AllowAddNew { get; set; }

        public bool AllowDelete { get; set; }

        public bool ExtendLastCol { get; set; }

        public AllowMergingEnum AllowMergingFixed { get; set; }

        /// <summary>
        /// The open editor, null while no cell is edited.
        /// </summary>
        public Control Editor => m_editor;

        /// <summary>
        /// Moves to the cell unless BeforeRowColChange refuses.
        /// </summary>
        public bool MoveTo(int row, int col)
        {
            if (!MayMoveTo(row, col))
                return false;

            Select(row, col);
            return true;
        }

        private bool MayMoveTo(int row, int col)
        {
            if (row == Row && col == Col)
                return true;

            var args = new RangeEventArgs(Selection, GetCellRange(row, col));
            BeforeRowColChange?.Invoke(this, args);
            return !args.Cancel;
        }

        /// <summary>
        /// Opens the editor on the current cell with the text, unless editing is off or BeforeEdit refuses.
        /// </summary>
        public bool StartEditing(string text = null)
        {
            if (!AllowEditing || Row < 0 || Col < 0 || m_editor != null)
                return false;

            var args = new RowColEventArgs(Row, Col);
            BeforeEdit?.Invoke(this, args);
            if (args.Cancel)
                return false;

            m_editRow = Row;
            m_editCol = Col;
            m_editor = new TextBox { Text = text ?? GetDataDisplay(Row, Col), Bounds = CellBounds(Row, Col) };
            m_editor.KeyDown += (s, e) =>
            {
                if (e.KeyCode == Keys.Enter)
                    FinishEditing();
                else if (e.KeyCode == Keys.Escape)
                    FinishEditing(true);
            };
            Controls.Add(m_editor);
            m_editor.Focus();
            m_editor.SelectionStart = m_editor.Text.Length;
            return true;
        }

        /// <summary>
        /// Ends editing: ValidateEdit may refuse the text (the editor stays open and false is returned); else the text
        /// is stored in the cell and AfterEdit follows.
        /// </summary>
        public bool FinishEditing(bool cancel = false)
        {
            if (m_editor == null)
                return true;

            if (!cancel)
            {
                var args = new ValidateEditEventArgs(m_editRow, m_editCol);
                ValidateEdit?.Invoke(this, args);
                if (args.Cancel)
                    return false;
            }

            var editor = m_editor;
            m_editor = null;
            Controls.Remove(editor);
            if (!cancel)
            {
                SetData(m_editRow, m_editCol, editor.Text);
                AfterEdit?.Invoke(this, new RowColEventArgs(m_editRow, m_editCol));
            }
            editor.Dispose();
            Focus();
            return true;
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            HitTest(e.Location, out var row, out var col);
            if (row >= 0 && col >= 0 && (!FinishEditing() || !MayMoveTo(row, col)))
                return;

            base.OnMouseDown(e);
        }

        protected override void OnKeyPress(KeyPressEventArgs e)
        {
            base.OnKeyPress(e);
            if (!char.IsControl(e.KeyChar) && StartEditing(e.KeyChar.ToString()))
                e.Handled = true;
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
            if (e.KeyCode == Keys.F2)
                StartEditing();
        }

        private System.Drawing.Rectangle CellBounds(int row, int col)
        {
            var x = 0;
            for (var c = 0; c < col; c++)
                x += Cols[c].WidthDisplay;
            var y = 0;
            for (var r = 0; r < row; r++)
                y += Rows[r].HeightDisplay;
            return new System.Drawing.Rectangle(x, y, Cols[col].WidthDisplay, Rows[row].HeightDisplay);
        }
    }
}
