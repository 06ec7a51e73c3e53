// Stand-in for ComponentOne's C1.Win.C1FlexGrid (not served).
namespace C1.Win.C1FlexGrid
{
    public class ColumnCollection : RowColCollection<Column>
    {
        internal ColumnCollection(C1FlexGrid grid) : base(grid, 75)
        {
        }
    }
}
