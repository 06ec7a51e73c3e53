// Stand-in for Aspose.Cells.TextAlignmentType (served only with a paid licence).

namespace Aspose.Cells
{
    public enum TextAlignmentType
    {
        Left,
        Center,
        Right,
        Top,
        Bottom
    }
}
