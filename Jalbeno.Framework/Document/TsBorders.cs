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
            Left = new TsBorder { BorderStyle = TsBorder.TsBorderStyle.Single };
            Right = new TsBorder { BorderStyle = TsBorder.TsBorderStyle.Single };
            Top = new TsBorder { BorderStyle = TsBorder.TsBorderStyle.Single };
            Bottom = new TsBorder { BorderStyle = TsBorder.TsBorderStyle.Single };
        }

        public void SetColorForAll(Color color)
        {
            Left.Color = Right.Color = Top.Color = Bottom.Color = color;
        }

        public void SetStyleForAll(TsBorder.TsBorderStyle style)
        {
            Left.BorderStyle = Right.BorderStyle = Top.BorderStyle = Bottom.BorderStyle = style;
        }

        public TsBorders Clone() => new TsBorders { Left = Left.Clone(), Right = Right.Clone(), Top = Top.Clone(), Bottom = Bottom.Clone() };
    }
}
