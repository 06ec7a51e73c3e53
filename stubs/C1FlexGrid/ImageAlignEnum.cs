// Stand-in for ComponentOne's C1.Win.C1FlexGrid (not served).
namespace C1.Win.C1FlexGrid
{
    public enum ImageAlignEnum { LeftTop, LeftCenter, LeftBottom, CenterTop, CenterCenter, CenterBottom, RightTop, RightCenter, RightBottom, Scale, Stretch, Tile, Hide }
}
