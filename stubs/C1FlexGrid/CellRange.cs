// Stand-in for ComponentOne's C1.Win.C1FlexGrid (not served): a range of cells, from (r1, c1) to (r2, c2).
using System;

namespace C1.Win.C1FlexGrid
{
    /// <summary>
    /// Unlike C1's range, this one has no Data or Style members.
    /// </summary>
    public struct CellRange
    {
        public int r1;
        public int c1;
        public int r2;
        public int c2;

        public CellRange(int row1, int col1, int row2, int col2)
        {
            r1 = row1;
            c1 = col1;
            r2 = row2;
            c2 = col2;
        }

        public int TopRow => Math.Min(r1, r2);
        public int BottomRow => Math.Max(r1, r2);
        public int LeftCol => Math.Min(c1, c2);
        public int RightCol => Math.Max(c1, c2);
        public bool IsSingleCell => r1 == r2 && c1 == c2;
        public bool IsValid => r1 >= 0 && c1 >= 0 && r2 >= 0 && c2 >= 0;

        public bool Contains(int row, int col) => row >= TopRow && row <= BottomRow && col >= LeftCol && col <= RightCol;
    }
}
