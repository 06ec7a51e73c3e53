// Stand-in for ComponentOne's C1.Win.C1FlexGrid (not served).
namespace C1.Win.C1FlexGrid
{
    public delegate void RangeEventHandler(object sender, RangeEventArgs e);
}
