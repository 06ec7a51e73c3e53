// Stand-in for ComponentOne's C1.Win.C1FlexGrid (not served): a grid column.
namespace C1.Win.C1FlexGrid
{
    public class Column : RowCol
    {
        public override int Index => Grid.Cols.IndexOf(this);

        public string Name { get; set; }

        public string Caption { get; set; }

        /// <summary>
        /// -1: the grid's default width.
        /// </summary>
        public int Width { get; set; } = -1;

        public int WidthDisplay
        {
            get => Width < 0 ? Grid.Cols.DefaultSize : Width;
            set => Width = value;
        }
    }
}
