// Stand-in for ComponentOne's C1.Win.C1FlexGrid (not served): the lines a cell style draws around its cells; None draws
// none, Horizontal only the bottom line, Vertical only the right one.
using System.Drawing;

namespace C1.Win.C1FlexGrid
{
    public class CellBorder
    {
        public BorderStyleEnum Style { get; set; } = BorderStyleEnum.Flat;

        public BorderDirEnum Direction { get; set; } = BorderDirEnum.Both;

        internal void Draw(Graphics graphics, Rectangle bounds)
        {
            if (Style == BorderStyleEnum.None)
            {
                return;
            }
            if (Direction != BorderDirEnum.Vertical)
            {
                graphics.DrawLine(SystemPens.ControlDark, bounds.Left, bounds.Bottom - 1, bounds.Right - 1, bounds.Bottom - 1);
            }
            if (Direction != BorderDirEnum.Horizontal)
            {
                graphics.DrawLine(SystemPens.ControlDark, bounds.Right - 1, bounds.Top, bounds.Right - 1, bounds.Bottom - 1);
            }
        }
    }
}
