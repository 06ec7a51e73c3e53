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

        public object Clone() => new TsFormat { Font = Font, Border = Border.Clone() };
    }
}
