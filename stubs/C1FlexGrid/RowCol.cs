// Stand-in for ComponentOne's C1.Win.C1FlexGrid (not served): what rows and columns have in common.
namespace C1.Win.C1FlexGrid
{
    public abstract class RowCol
    {
        internal C1FlexGrid Grid;

        public object UserData { get; set; }

        public bool Visible { get; set; } = true;

        public bool AllowMerging { get; set; }

        public CellStyle Style { get; set; }

        public abstract int Index { get; }
    }
}
