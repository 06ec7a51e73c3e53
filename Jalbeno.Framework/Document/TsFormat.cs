using System;
using System.Drawing;

namespace Jalbeno.Framework.Document
{
    /// <summary>
    /// Font and border of a document element, a row or a cell.
    /// </summary>
    public class TsFormat : ICloneable
    {
        public Font Font { get; set; } = new Font(FontFamily.GenericSansSerif, 10);

        public TsBorder Border { get; set; } = new TsBorder();

        public Color BackColor { get; set; }

        public Color ForeColor { get; set; } = Color.Black;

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

        public object Clone() => new TsFormat { Font = Font, Border = Border.Clone(), BackColor = BackColor, ForeColor = ForeColor };
    }
}
