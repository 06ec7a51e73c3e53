using System.Collections.ObjectModel;
using System.Windows.Forms;

namespace Jalbeno.Core.Forms.Grid
{
    /// <summary>
    /// The columns of a ctrlDataClassGrid; each added column is shown in its grid.
    /// </summary>
    public class GridColumnCollection : Collection<GridColumn>
    {
        private readonly DataGridView m_grid;

        internal GridColumnCollection(DataGridView grid)
        {
            m_grid = grid;
        }

        protected override void InsertItem(int index, GridColumn item)
        {
            base.InsertItem(index, item);
            m_grid.Columns.Insert(index, item.CreateColumn());
        }
    }
}
