using System;
using System.Drawing;
using Jalbeno.Framework.Enums;

namespace Jalbeno.Framework.Document
{
    /// <summary>
    /// Font, alignment, colours and border of a document element, a row or a cell.
    /// </summary>
    public class TsFormat : ICloneable
    {
        public Font Font { get; set; } = new Font(FontFamily.GenericSansSerif, 10);

        public TsBorder Border { get; set; } = new TsBorder();

        public HAlign HorizontalAlignment { get; set; }

        public VAlign VerticalAlignment { get; set; }

        public Color BackColor { get; set; }

        public Color ForeColor { get; set; }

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
