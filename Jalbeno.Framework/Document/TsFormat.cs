using System;
using System.Drawing;
using Jalbeno.Framework.Enums;

namespace Jalbeno.Framework.Document
{
    /// <summary>
    /// How a cell looks: font, alignment, colours and borders.
    /// </summary>
    public class TsFormat : ICloneable
    {
        public Font Font { get; set; } = SystemFonts.DefaultFont;
        public HAlign HorizontalAlignment { get; set; }
        public VAlign VerticalAlignment { get; set; }
        public Color BackColor { get; set; }
        public Color ForeColor { get; set; }
        public TsBorders Border { get; private set; } = new TsBorders();

        public object Clone()
        {
            var clone = (TsFormat)MemberwiseClone();
            clone.Border = Border.Clone();
            return clone;
        }

        /// <summary>
        /// A copy with the back colour.
        /// </summary>
        public TsFormat Clone(Color backColor)
        {
            var clone = (TsFormat)Clone();
            clone.BackColor = backColor;
            return clone;
        }
    }
}
