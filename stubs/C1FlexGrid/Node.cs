// Stand-in for ComponentOne's C1.Win.C1FlexGrid (not served): the outline node of a node row.
namespace C1.Win.C1FlexGrid
{
    public class Node
    {
        internal Node(Row row)
        {
            Row = row;
        }

        public Row Row { get; }

        public int Level
        {
            get => Row.Grid.GetNodeLevel(Row);
            set => Row.Grid.SetNodeLevel(Row, value);
        }

        public bool Collapsed
        {
            get => Row.Grid.IsCollapsed(Row);
            set => Row.Grid.SetCollapsed(Row, value);
        }
    }
}
