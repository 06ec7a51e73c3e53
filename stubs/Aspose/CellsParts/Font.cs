// Stand-in for Aspose.Cells.Font (served only with a paid licence).
using System.Drawing;

namespace Aspose.Cells
{
    public class Font
    {
        public string Name { get; set; }

        public double Size { get; set; }

        public bool IsBold { get; set; }

        public Color Color { get; set; }
    }
}
