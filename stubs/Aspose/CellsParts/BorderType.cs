// Stand-in for Aspose.Cells.BorderType (served only with a paid licence).

namespace Aspose.Cells
{
    public enum BorderType
    {
        LeftBorder,
        RightBorder,
        TopBorder,
        BottomBorder
    }
}
