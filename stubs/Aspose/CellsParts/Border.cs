// Stand-in for Aspose.Cells.Border (served only with a paid licence).
using System.Drawing;

namespace Aspose.Cells
{
    public class Border
    {
        public CellBorderType LineStyle { get; set; }

        public Color Color { get; set; }
    }
}
