// Stand-in for ComponentOne's C1.Win.C1FlexGrid (not served): a cell grid on a plain WinForms control. Cells keep data,
// user data and a style; rows and columns keep theirs; fixed rows and columns stay in place while the rest scrolls;
// merged ranges draw as one cell; node rows collapse the rows below them of a deeper level.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace C1.Win.C1FlexGrid
{
    public class C1FlexGrid : Control, ISupportInitialize
    {
        private class Cell
        {
            public object Data;
            public object UserData;
            public CellStyle Style;
        }

        private readonly Dictionary<Tuple<Row, Column>, Cell> m_cells = new Dictionary<Tuple<Row, Column>, Cell>();
        private readonly Dictionary<Row, int> m_nodeLevels = new Dictionary<Row, int>();
        private readonly HashSet<Row> m_collapsed = new HashSet<Row>();
        private int m_row = -1, m_col = -1, m_rowSel = -1, m_colSel = -1;
        private int m_topRow, m_leftCol;
        private int m_mouseRow = -1, m_mouseCol = -1;

        public C1FlexGrid()
        {
            Styles = new CellStyleCollection();
            Rows = new RowCollection(this);
            Cols = new ColumnCollection(this);
            DoubleBuffered = true;
            SetStyle(ControlStyles.Selectable, true);
        }

        public RowCollection Rows { get; }
        public ColumnCollection Cols { get; }
        public CellStyleCollection Styles { get; }
        public MergedRangeCollection MergedRanges { get; } = new MergedRangeCollection();

        /// <summary>
        /// AllowEditing, AllowDragging, AllowResizing, AllowSorting, SelectionMode, ScrollOptions
        /// and ShowSortPosition are only stored here. This grid has no cell editor, column
        /// dragging, resizing, sorting, keyboard navigation or scroll bars, which C1FlexGrid
        /// provides.
        /// </summary>
        public bool AllowEditing { get; set; }
        public AllowMergingEnum AllowMerging { get; set; }
        public AllowDraggingEnum AllowDragging { get; set; }
        public AllowResizingEnum AllowResizing { get; set; }
        public AllowSortingEnum AllowSorting { get; set; }
        public DrawModeEnum DrawMode { get; set; }
        public ScrollFlags ScrollOptions { get; set; }
        public ShowSortPositionEnum ShowSortPosition { get; set; }
        public SelectionModeEnum SelectionMode { get; set; }

        /// <summary>
        /// The styles as the designer saved them; the stand-in keeps its built-in styles.
        /// </summary>
        public string StyleInfo { get; set; }

        public event RowColEventHandler MouseEnterCell;
        public event RangeEventHandler AfterRowColChange;
        public event RangeEventHandler AfterSelChange;
        public event RowColEventHandler AfterCollapse;
        public event OwnerDrawCellEventHandler OwnerDrawCell;

        public int Row
        {
            get => m_row;
            set => Select(value, m_col);
        }

        public int Col
        {
            get => m_col;
            set => Select(m_row, value);
        }

        public int RowSel
        {
            get => m_rowSel;
            set => Select(m_row, m_col, value, m_colSel);
        }

        public int ColSel
        {
            get => m_colSel;
            set => Select(m_row, m_col, m_rowSel, value);
        }

        public CellRange Selection => new CellRange(m_row, m_col, m_rowSel, m_colSel);

        public int MouseRow => m_mouseRow;
        public int MouseCol => m_mouseCol;

        public int TopRow
        {
            get => Math.Max(m_topRow, Rows.Fixed);
            set { m_topRow = value; Invalidate(); }
        }

        public int LeftCol
        {
            get => Math.Max(m_leftCol, Cols.Fixed + Cols.Frozen);
            set { m_leftCol = value; Invalidate(); }
        }

        public int BottomRow
        {
            get
            {
                var y = 0;
                var last = TopRow;
                for (var r = 0; r < Rows.Count; r++)
                {
                    if (!IsRowShown(r) || (r >= Rows.Fixed + Rows.Frozen && r < TopRow))
                    {
                        continue;
                    }
                    if (y >= ClientSize.Height)
                    {
                        break;
                    }
                    y += Rows[r].HeightDisplay;
                    last = r;
                }
                return last;
            }
        }

        public void Select(int row, int col) => Select(row, col, row, col);

        public void Select(int row, int col, int rowSel, int colSel)
        {
            var old = Selection;
            m_row = row;
            m_col = col;
            m_rowSel = rowSel;
            m_colSel = colSel;
            Invalidate();
            // Both events fire on every call, even when nothing changed or only RowSel or ColSel
            // moved. C1FlexGrid raises AfterRowColChange only when Row or Col changes.
            AfterRowColChange?.Invoke(this, new RangeEventArgs(old, Selection));
            AfterSelChange?.Invoke(this, new RangeEventArgs(old, Selection));
        }

        public CellRange GetCellRange(int row, int col) => new CellRange(row, col, row, col);

        public CellRange GetCellRange(int row1, int col1, int row2, int col2) => new CellRange(row1, col1, row2, col2);

        private Cell GetCell(int row, int col, bool create)
        {
            var key = Tuple.Create(Rows[row], Cols[col]);
            if (!m_cells.TryGetValue(key, out var cell) && create)
            {
                cell = new Cell();
                m_cells.Add(key, cell);
            }
            return cell;
        }

        public object GetData(int row, int col) => GetCell(row, col, false)?.Data;

        public bool SetData(int row, int col, object value)
        {
            // The value is stored as given, and true is always returned. C1FlexGrid coerces the
            // value to the column's DataType and returns false when that fails.
            GetCell(row, col, true).Data = value;
            Invalidate();
            return true;
        }

        /// <summary>
        /// The display text is plain ToString. C1FlexGrid applies the column's Format first.
        /// </summary>
        public string GetDataDisplay(int row, int col) => GetData(row, col)?.ToString() ?? string.Empty;

        public object GetUserData(int row, int col) => GetCell(row, col, false)?.UserData;

        public void SetUserData(int row, int col, object value) => GetCell(row, col, true).UserData = value;

        public CellStyle GetCellStyle(int row, int col) => GetCell(row, col, false)?.Style;

        public void SetCellStyle(int row, int col, CellStyle style)
        {
            GetCell(row, col, true).Style = style;
            Invalidate();
        }

        public void SetCellStyle(int row, int col, string styleName) => SetCellStyle(row, col, Styles[styleName]);

        /// <summary>
        /// The style a cell is drawn with: its own, else its row's or column's, else the fixed, frozen or normal style.
        /// </summary>
        public CellStyle GetCellStyleDisplay(int row, int col)
        {
            var style = GetCellStyle(row, col) ?? Rows[row].Style ?? Cols[col].Style;
            if (style != null)
            {
                return style;
            }
            if (row < Rows.Fixed || col < Cols.Fixed)
            {
                return Styles.Fixed;
            }
            if (row < Rows.Fixed + Rows.Frozen || col < Cols.Fixed + Cols.Frozen)
            {
                return Styles.Frozen;
            }
            return Styles.Normal;
        }

        internal int GetNodeLevel(Row row) => m_nodeLevels.TryGetValue(row, out var level) ? level : 0;

        internal void SetNodeLevel(Row row, int level) => m_nodeLevels[row] = level;

        internal bool IsCollapsed(Row row) => m_collapsed.Contains(row);

        internal void SetCollapsed(Row row, bool collapsed)
        {
            if (collapsed ? m_collapsed.Add(row) : m_collapsed.Remove(row))
            {
                Invalidate();
                AfterCollapse?.Invoke(this, new RowColEventArgs(row.Index, -1));
            }
        }

        /// <summary>
        /// A row is hidden when it is not visible or lies below a collapsed node of a lower level.
        /// </summary>
        public bool IsRowShown(int index)
        {
            if (!Rows[index].Visible)
            {
                return false;
            }
            var level = Rows[index].IsNode ? GetNodeLevel(Rows[index]) : int.MaxValue;
            for (var r = index - 1; r >= 0; r--)
            {
                var row = Rows[r];
                if (!row.IsNode || GetNodeLevel(row) >= level)
                {
                    continue;
                }
                if (m_collapsed.Contains(row))
                {
                    return false;
                }
                level = GetNodeLevel(row);
            }
            return true;
        }

        internal void OnInserted(bool row, int index) => Invalidate();

        internal void OnRemoved(bool row, int index)
        {
            var rows = new HashSet<Row>(Rows);
            var cols = new HashSet<Column>(Cols);
            var gone = new List<Tuple<Row, Column>>();
            foreach (var key in m_cells.Keys)
            {
                if (!rows.Contains(key.Item1) || !cols.Contains(key.Item2))
                {
                    gone.Add(key);
                }
            }
            gone.ForEach(k => m_cells.Remove(k));
            if (Math.Max(m_row, m_rowSel) >= Rows.Count || Math.Max(m_col, m_colSel) >= Cols.Count)
            {
                Select(-1, -1);
            }
            Invalidate();
        }

        /// <summary>
        /// Whether a cell is drawn in the highlight style.
        /// </summary>
        protected virtual bool IsCellSelected(int row, int col) => Selection.IsValid && Selection.Contains(row, col);

        private IEnumerable<int> ShownRows()
        {
            for (var r = 0; r < Rows.Count; r++)
            {
                if (IsRowShown(r) && (r < Rows.Fixed + Rows.Frozen || r >= TopRow))
                {
                    yield return r;
                }
            }
        }

        private IEnumerable<int> ShownCols()
        {
            for (var c = 0; c < Cols.Count; c++)
            {
                if (Cols[c].Visible && (c < Cols.Fixed + Cols.Frozen || c >= LeftCol))
                {
                    yield return c;
                }
            }
        }

        /// <summary>
        /// Row and column under a point of the client area, -1 where none.
        /// </summary>
        public void HitTest(Point point, out int row, out int col)
        {
            row = col = -1;
            var y = 0;
            foreach (var r in ShownRows())
            {
                y += Rows[r].HeightDisplay;
                if (point.Y < y) { row = r; break; }
            }
            var x = 0;
            foreach (var c in ShownCols())
            {
                x += Cols[c].WidthDisplay;
                if (point.X < x) { col = c; break; }
            }
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            HitTest(e.Location, out var row, out var col);
            if (row != m_mouseRow || col != m_mouseCol)
            {
                m_mouseRow = row;
                m_mouseCol = col;
                if (row >= 0 && col >= 0)
                {
                    MouseEnterCell?.Invoke(this, new RowColEventArgs(row, col));
                }
            }
            if (e.Button == MouseButtons.Left && row >= Rows.Fixed && col >= Cols.Fixed)
            {
                Select(m_row, m_col, row, col);
            }
            base.OnMouseMove(e);
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            Focus();
            HitTest(e.Location, out var row, out var col);
            m_mouseRow = row;
            m_mouseCol = col;
            if (row >= 0 && col >= 0 && Rows[row].IsNode && col < Cols.Fixed && e.Button == MouseButtons.Left)
            {
                // Any left click in a fixed column of a node row toggles the node, and no tree
                // lines or expand buttons are drawn. C1FlexGrid draws an outline tree in its tree
                // column and toggles nodes from that column's button.
                SetCollapsed(Rows[row], !IsCollapsed(Rows[row]));
            }
            else if (row >= Rows.Fixed && col >= Cols.Fixed && (e.Button == MouseButtons.Left || !Selection.Contains(row, col)))
            {
                if ((ModifierKeys & Keys.Shift) != 0 && m_row >= 0)
                {
                    Select(m_row, m_col, row, col);
                }
                else
                {
                    Select(row, col);
                }
            }
            base.OnMouseDown(e);
        }

        protected override void OnMouseWheel(MouseEventArgs e)
        {
            // The wheel moves TopRow three rows at a time and clamps it between the first
            // scrollable row and the last row. There is no scroll bar to drag, unlike C1FlexGrid.
            TopRow = Math.Max(Rows.Fixed, Math.Min(Rows.Count - 1, TopRow - Math.Sign(e.Delta) * 3));
            base.OnMouseWheel(e);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            e.Graphics.Clear(BackColor);
            var done = new HashSet<CellRange>();
            var y = 0;
            foreach (var r in ShownRows())
            {
                var height = Rows[r].HeightDisplay;
                var x = 0;
                foreach (var c in ShownCols())
                {
                    var width = Cols[c].WidthDisplay;
                    var bounds = new Rectangle(x, y, width, height);
                    var row = r;
                    var col = c;
                    if (MergedRanges.TryGetRange(r, c, out var merged))
                    {
                        if (!done.Add(merged))
                        {
                            x += width;
                            continue;
                        }
                        // Only the columns of a merged range widen the drawn cell. Its lower rows
                        // are skipped but not covered, so they show the background. Equal
                        // neighbouring cells are never merged automatically, whatever AllowMerging
                        // says. C1FlexGrid draws the whole range as one cell and can merge by
                        // content.
                        for (var mc = c + 1; mc <= merged.RightCol && mc < Cols.Count; mc++)
                        {
                            bounds.Width += Cols[mc].Visible ? Cols[mc].WidthDisplay : 0;
                        }
                        row = merged.TopRow;
                        col = merged.LeftCol;
                    }
                    var style = IsCellSelected(r, c) && r >= Rows.Fixed && c >= Cols.Fixed ? Styles.Highlight : GetCellStyleDisplay(row, col);
                    var args = new OwnerDrawCellEventArgs(e.Graphics, row, col, bounds, style, GetDataDisplay(row, col));
                    if (DrawMode == DrawModeEnum.OwnerDraw)
                    {
                        OwnerDrawCell?.Invoke(this, args);
                    }
                    if (!args.Handled)
                    {
                        PaintCell(e.Graphics, bounds, args.Style, args.Text, args.Image);
                    }
                    x += width;
                }
                y += height;
                if (y > ClientSize.Height)
                {
                    break;
                }
            }
            base.OnPaint(e);
        }

        internal static void PaintCell(Graphics graphics, Rectangle bounds, CellStyle style, string text, Image image)
        {
            using (var back = new SolidBrush(style.BackColor))
            {
                graphics.FillRectangle(back, bounds);
            }
            style.Border.Draw(graphics, bounds);
            if (image != null && style.Display != DisplayEnum.TextOnly && style.Display != DisplayEnum.None)
            {
                graphics.DrawImage(image, bounds.Right - image.Width - 1, bounds.Y + 1);
            }
            if (string.IsNullOrEmpty(text) || style.Display == DisplayEnum.ImageOnly || style.Display == DisplayEnum.None)
            {
                return;
            }
            var format = new StringFormat { Trimming = StringTrimming.EllipsisCharacter, LineAlignment = StringAlignment.Center };
            if (!style.WordWrap)
            {
                format.FormatFlags |= StringFormatFlags.NoWrap;
            }
            var align = style.TextAlign.ToString();
            // Only the horizontal part of TextAlign is used here; text is always centred
            // vertically, and images always sit at the top right. C1FlexGrid honours the vertical
            // part of TextAlign and the style's ImageAlign.
            format.Alignment = align.StartsWith("Center") ? StringAlignment.Center : align.StartsWith("Right") ? StringAlignment.Far : StringAlignment.Near;
            using (var fore = new SolidBrush(style.ForeColor))
            {
                if (style.TextDirection == TextDirectionEnum.Normal)
                {
                    graphics.DrawString(text, style.Font, fore, bounds, format);
                    return;
                }
                // Every direction other than Normal is drawn rotated upward here. C1FlexGrid draws
                // Down text rotated the other way.
                var state = graphics.Save();
                graphics.TranslateTransform(bounds.Left, bounds.Bottom);
                graphics.RotateTransform(-90);
                graphics.DrawString(text, style.Font, fore, new RectangleF(0, 0, bounds.Height, bounds.Width), format);
                graphics.Restore(state);
            }
        }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }
    }
}
