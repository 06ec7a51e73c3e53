/*
 * Keeps the list of column definitions and the grid's displayed columns in step. Every Add, Insert
 * or AddRange passes through InsertItem, which hands the column to the owning grid, and Clear
 * empties both lists.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace Jalbeno.Core.Forms.Grid
{
    /// <summary>
    /// The columns of a ctrlDataClassGrid; an added column shows at once.
    /// </summary>
    public class GridColumnCollection : Collection<IGridColumn>
    {
        private readonly ctrlDataClassGrid m_grid;

        public GridColumnCollection(ctrlDataClassGrid grid)
        {
            m_grid = grid;
        }

        protected override void InsertItem(int index, IGridColumn item)
        {
            base.InsertItem(index, item);
            if (item is GridColumn column)
                column.Columns = this;
            // The column is already stored when the grid builds its display column, so the footer
            // refresh inside AddGridColumn can read it from Columns.
            m_grid.AddGridColumn(item);
        }

        protected override void ClearItems()
        {
            base.ClearItems();
            m_grid.ClearGridColumns();
        }

        public void AddRange(IEnumerable<IGridColumn> columns)
        {
            foreach (var column in columns)
                Add(column);
        }
    }
}
