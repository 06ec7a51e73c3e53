// Stand-in for ComponentOne's C1.Win.C1FlexGrid (not served): the selection before and after a change.
using System;

namespace C1.Win.C1FlexGrid
{
    public class RangeEventArgs : EventArgs
    {
        public RangeEventArgs(CellRange oldRange, CellRange newRange)
        {
            OldRange = oldRange;
            NewRange = newRange;
        }

        public CellRange OldRange { get; }
        public CellRange NewRange { get; }

        public bool Cancel { get; set; }
    }
}
