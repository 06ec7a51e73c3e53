// Stand-in for ComponentOne's C1.Win.C1FlexGrid (not served).
namespace C1.Win.C1FlexGrid
{
    public delegate void OwnerDrawCellEventHandler(object sender, OwnerDrawCellEventArgs e);
}
