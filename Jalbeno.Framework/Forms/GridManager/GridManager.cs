using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace Jalbeno.Framework.Forms.GridManager
{
    /// <summary>
    /// Lays units out on a DataGridView: each unit takes one row and, in its column, one grid column per
    /// cell name. Row header units label rows, column header units label the first grid column of theirs.
    /// </summary>
    public class GridManager
    {
        public enum Corner
        {
            UpperLeft,
            UpperRight,
            LowerLeft,
            LowerRight
        }

        private readonly DataGridView m_grid;
        private readonly string[] m_cellNames;
        private readonly Dictionary<(int Row, int Column), UnitData> m_units = new Dictionary<(int Row, int Column), UnitData>();

        public GridManager(DataGridView grid, params string[] cellNames)
        {
            m_grid = grid;
            m_cellNames = cellNames;
            m_grid.CellToolTipTextNeeded += OnCellToolTipTextNeeded;
        }

        /// <summary>
        /// Gives the notes of a unit, those of one corner or all.
        /// </summary>
        public Func<UnitData, Corner?, IList<IUnitDataNote>> NoteCallback { get; set; }

        public int RowCount => m_grid.RowCount;

        public int ColumnCount => m_grid.ColumnCount / Math.Max(1, m_cellNames.Length);

        public void ApplyGridLayout(int rows, int columns)
        {
            m_units.Clear();
            m_grid.Rows.Clear();
            m_grid.ColumnCount = columns * m_cellNames.Length;
            if (rows > 0 && m_grid.ColumnCount > 0)
            {
                m_grid.RowCount = rows;
            }
        }

        public UnitData GetUnitData(int row, int column)
        {
            return m_units.TryGetValue((row, column), out var unit) ? unit : null;
        }

        public void SetUnitData(UnitData unitData, int row, int column)
        {
            switch (unitData.UnitType)
            {
                case GridUnitType.RowHeader:
                    // A layout without columns has no rows (a DataGridView holds none), so there is nothing to label.
                    if (row < m_grid.RowCount)
                    {
                        m_grid.Rows[row].HeaderCell.Value = unitData.Cells.Values.FirstOrDefault()?.Value;
                    }
                    return;
                case GridUnitType.ColumnHeader:
                    m_grid.Columns[column * m_cellNames.Length].HeaderText = Convert.ToString(unitData.Cells.Values.FirstOrDefault()?.Value);
                    return;
            }

            m_units[(row, column)] = unitData;
            foreach (var cell in unitData.Cells)
            {
                var index = Array.IndexOf(m_cellNames, cell.Key);
                if (index < 0)
                {
                    continue;
                }
                var gridCell = m_grid.Rows[row].Cells[column * m_cellNames.Length + index];
                gridCell.Value = cell.Value.Image != null && cell.Value.Value == null ? null : cell.Value.Value;
                gridCell.Style.ForeColor = cell.Value.ForeColor;
                gridCell.Style.BackColor = cell.Value.BackColor;
                gridCell.ToolTipText = cell.Value.ToolTip ?? string.Empty;
            }
        }

        public void UpdateGridView()
        {
            m_grid.Invalidate();
        }

        /// <summary>
        /// Draws the triangle that marks a note into a corner of a cell; point is that corner, size the length of the
        /// triangle's sides along the cell's edges.
        /// </summary>
        public static void DrawNotesSign(Graphics graphics, Brush brush, Point point, int size, Corner corner = Corner.UpperRight)
        {
            var x = corner == Corner.UpperLeft || corner == Corner.LowerLeft ? size : -size;
            var y = corner == Corner.UpperLeft || corner == Corner.UpperRight ? size : -size;
            graphics.FillPolygon(brush, new[] { point, new Point(point.X + x, point.Y), new Point(point.X, point.Y + y) });
        }

        private void OnCellToolTipTextNeeded(object sender, DataGridViewCellToolTipTextNeededEventArgs e)
        {
            if (NoteCallback == null || e.RowIndex < 0 || e.ColumnIndex < 0)
            {
                return;
            }
            var unit = GetUnitData(e.RowIndex, e.ColumnIndex / Math.Max(1, m_cellNames.Length));
            if (unit != null)
            {
                e.ToolTipText = string.Join(Environment.NewLine, NoteCallback(unit, null).Select(n => n.Text));
            }
        }
    }
}
