// Stand-in for Aspose.Cells.SaveFormat (served only with a paid licence).
namespace Aspose.Cells
{
    public enum SaveFormat
    {
        Xlsx
    }
}
