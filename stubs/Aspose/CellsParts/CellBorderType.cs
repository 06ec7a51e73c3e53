// Stand-in for Aspose.Cells.CellBorderType (served only with a paid licence).

namespace Aspose.Cells
{
    public enum CellBorderType
    {
        None,
        Thin,
        Dashed,
        Thick
    }
}
