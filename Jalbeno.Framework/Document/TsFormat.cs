using System;
using System.Drawing;

namespace Jalbeno.Framework.Document
{
    /// <summary>
    /// How a cell or text looks: font, colours and borders.
    /// </summary>
    public class TsFormat : ICloneable
    {
        public Font Font { get; set; } = new Font(FontFamily.GenericSansSerif, 9);
        public Color BackColor { get; set; }
        public Color ForeColor { get; set; } = Color.Black;
        public TsBorders Border { get; private set; } = new TsBorders();

        /// <summary>
        /// Table cells: the normal font with thin borders.
        /// </summary>
        public static TsFormat DefaultTableFormat()
        {
            var format = new TsFormat();
            format.Border.SetForAllDefault();
            return format;
        }

        /// <summary>
        /// Headings: the bold font.
        /// </summary>
        public static TsFormat DefaultHeaderFormat()
        {
            var format = new TsFormat();
            format.Font = new Font(format.Font, FontStyle.Bold);
            return format;
        }

        public object Clone()
        {
            var clone = (TsFormat)MemberwiseClone();
            clone.Border = Border.Clone();
            return clone;
        }
    }
}
