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
            m_grid.AddGridColumn(item);
        }
    }
}
