// Stand-in for ComponentOne's C1.Win.C1FlexGrid (not served): the members the program calls.
namespace C1.Win.C1FlexGrid
{
    public delegate void ValidateEditEventHandler(object sender, ValidateEditEventArgs e);
}
