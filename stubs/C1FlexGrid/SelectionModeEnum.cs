// Stand-in for ComponentOne's C1.Win.C1FlexGrid (not served).
namespace C1.Win.C1FlexGrid
{
    public enum SelectionModeEnum { Default, Cell, CellRange, Row, Column, RowRange, ColumnRange, ListBox, MultiRange }
}
