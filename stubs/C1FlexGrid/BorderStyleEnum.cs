// Stand-in for ComponentOne's C1.Win.C1FlexGrid (not served).
namespace C1.Win.C1FlexGrid
{
    public enum BorderStyleEnum { None, Flat, Double, Raised, Inset, Groove, Fillet, Dotted }
}
