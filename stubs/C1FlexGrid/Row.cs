// Stand-in for ComponentOne's C1.Win.C1FlexGrid (not served): a grid row; a node row starts an outline group.
namespace C1.Win.C1FlexGrid
{
    public class Row : RowCol
    {
        public override int Index => Grid.Rows.IndexOf(this);

        /// <summary>
        /// -1: the grid's default height.
        /// </summary>
        public int Height { get; set; } = -1;

        public int HeightDisplay => Height < 0 ? Grid.Rows.DefaultSize : Height;

        public bool IsNode { get; set; }

        public Node Node => IsNode ? new Node(this) : null;

        public object this[int col]
        {
            get => Grid.GetData(Index, col);
            set => Grid.SetData(Index, col, value);
        }
    }
}
