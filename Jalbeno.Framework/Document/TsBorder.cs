/*
 * Holds four border lines, each a style, colour and width in millimetres, starting as style none
 * in black with width zero. The setters change all four lines in place, so a TsBorder shared by
 * several formats changes for all of them; Clone copies each line so the copy can change alone.
 */
using System.Drawing;

namespace Jalbeno.Framework.Document
{
    /// <summary>
    /// The four border lines of a cell, a row or a table.
    /// </summary>
    public class TsBorder
    {
        public enum TsBorderStyle
        {
            none,
            single,
            dotted,
            doubled,
            Dashed,
            /// <summary>
            /// None and Single have the same values as none and single, so either spelling compares
            /// equal.
            /// </summary>
            None = none,
            Single = single
        }

        public class TsBorderLine
        {
            public TsBorderStyle BorderStyle { get; set; }

            public Color Color { get; set; } = Color.Black;

            /// <summary>
            /// Width in millimetres.
            /// </summary>
            public double Width { get; set; }

            /// <summary>
            /// A shallow copy is enough because a line holds only an enum, a Color struct and a
            /// double.
            /// </summary>
            public TsBorderLine Clone() => (TsBorderLine)MemberwiseClone();
        }

        public TsBorderLine Top { get; set; } = new TsBorderLine();

        public TsBorderLine Bottom { get; set; } = new TsBorderLine();

        public TsBorderLine Left { get; set; } = new TsBorderLine();

        public TsBorderLine Right { get; set; } = new TsBorderLine();

        /// <summary>
        /// Sets all four lines alike.
        /// </summary>
        public void SetForAll(TsBorderStyle style, Color color, double width)
        {
            // The array holds the four current line objects, so the loop changes them in place
            // rather than replacing them.
            foreach (var line in new[] { Top, Bottom, Left, Right })
            {
                line.BorderStyle = style;
                line.Color = color;
                line.Width = width;
            }
        }

        /// <summary>
        /// Thin black single lines.
        /// </summary>
        public void SetForAllDefault()
        {
            SetForAll(TsBorderStyle.single, Color.Black, 0.1);
        }

        /// <summary>
        /// Thick black single lines.
        /// </summary>
        public void SetForAllBold()
        {
            SetForAll(TsBorderStyle.single, Color.Black, 1);
        }

        public void SetColorForAll(Color color)
        {
            Top.Color = Bottom.Color = Left.Color = Right.Color = color;
        }

        public void SetStyleForAll(TsBorderStyle style)
        {
            Top.BorderStyle = Bottom.BorderStyle = Left.BorderStyle = Right.BorderStyle = style;
        }

        public TsBorder Clone() => new TsBorder { Top = Top.Clone(), Bottom = Bottom.Clone(), Left = Left.Clone(), Right = Right.Clone() };
    }
}
