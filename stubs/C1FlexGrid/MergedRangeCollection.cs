// Stand-in for ComponentOne's C1.Win.C1FlexGrid (not served): ranges shown as one cell, with the text of their top
// left cell.
using System.Collections.Generic;

namespace C1.Win.C1FlexGrid
{
    public class MergedRangeCollection : List<CellRange>
    {
        public bool TryGetRange(int row, int col, out CellRange range)
        {
            foreach (var r in this)
            {
                if (r.Contains(row, col))
                {
                    range = r;
                    return true;
                }
            }
            range = default(CellRange);
            return false;
        }
    }
}
