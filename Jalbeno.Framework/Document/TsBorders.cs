using System.Drawing;

namespace Jalbeno.Framework.Document
{
    /// <summary>
    /// The four sides of a cell's border.
    /// </summary>
    public class TsBorders
    {
        public TsBorder Left { get; private set; } = new TsBorder();
        public TsBorder Right { get; private set; } = new TsBorder();
        public TsBorder Top { get; private set; } = new TsBorder();
        public TsBorder Bottom { get; private set; } = new TsBorder();

        /// <summary>
        /// Thin black lines on all sides.
        /// </summary>
        public void SetForAllDefault()
        {
            SetForAll(TsBorder.TsBorderStyle.Single, Color.Black, 1);
        }

        public void SetForAll(TsBorder.TsBorderStyle style, Color color, double width)
        {
            Left = new TsBorder { BorderStyle = style, Color = color, Width = width };
            Right = new TsBorder { BorderStyle = style, Color = color, Width = width };
            Top = new TsBorder { BorderStyle = style, Color = color, Width = width };
            Bottom = new TsBorder { BorderStyle = style, Color = color, Width = width };
        }

        public TsBorders Clone() => new TsBorders { Left = Left.Clone(), Right = Right.Clone(), Top = Top.Clone(), Bottom = Bottom.Clone() };
    }
}
