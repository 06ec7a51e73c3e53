// Stand-in for Aspose.Cells (served only with a paid licence): the members the program calls.
namespace Aspose.Cells
{
    public static class CellsHelper
    {
        public static int DPI { get; set; } = 96;
    }
}
