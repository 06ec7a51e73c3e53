using System.Drawing;

namespace Jalbeno.Framework.Document
{
    /// <summary>
    /// One side of a cell's border.
    /// </summary>
    public class TsBorder
    {
        public enum TsBorderStyle
        {
            None,
            Single,
            Dashed
        }

        public Color Color { get; set; } = Color.Black;

        public TsBorderStyle BorderStyle { get; set; }

        public double Width { get; set; } = 1;

        public TsBorder Clone() => (TsBorder)MemberwiseClone();
    }
}
