// Stand-in for ComponentOne's C1.Win.C1FlexGrid (not served): the members the program calls.
namespace C1.Win.C1FlexGrid
{
    public class ValidateEditEventArgs : RowColEventArgs
    {
        public ValidateEditEventArgs(int row, int col)
            : base(row, col)
        {
        }
    }
}
