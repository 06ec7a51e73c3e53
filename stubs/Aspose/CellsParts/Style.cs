// Stand-in for Aspose.Cells.Style (served only with a paid licence): fill, font, alignment, number format and borders of
// a cell.
using System.Collections.Generic;
using System.Drawing;
using ClosedXML.Excel;

namespace Aspose.Cells
{
    public class Style
    {
        public Color ForegroundColor { get; set; }

        public Font Font { get; } = new Font();

        public TextAlignmentType HorizontalAlignment { get; set; }

        public TextAlignmentType VerticalAlignment { get; set; }

        public bool IsTextWrapped { get; set; }

        public string Custom { get; set; }

        public Dictionary<BorderType, Border> Borders { get; } = new Dictionary<BorderType, Border>
        {
            { BorderType.LeftBorder, new Border() }, { BorderType.RightBorder, new Border() },
            { BorderType.TopBorder, new Border() }, { BorderType.BottomBorder, new Border() }
        };

        internal void ApplyTo(IXLStyle style)
        {
            // Here the foreground colour alone fills the cell; in Aspose.Cells it shows only once
            // Pattern is set to a solid background, and this stub has no Pattern.
            if (!ForegroundColor.IsEmpty)
            {
                style.Fill.BackgroundColor = XLColor.FromColor(ForegroundColor);
            }
            if (!string.IsNullOrEmpty(Font.Name))
            {
                style.Font.FontName = Font.Name;
            }
            if (Font.Size > 0)
            {
                style.Font.FontSize = Font.Size;
            }
            style.Font.Bold = Font.IsBold;
            if (!Font.Color.IsEmpty)
            {
                style.Font.FontColor = XLColor.FromColor(Font.Color);
            }
            style.Alignment.Horizontal = HorizontalAlignment == TextAlignmentType.Center ? XLAlignmentHorizontalValues.Center
                : HorizontalAlignment == TextAlignmentType.Right ? XLAlignmentHorizontalValues.Right : XLAlignmentHorizontalValues.Left;
            // Any value but Top or Bottom gives Center, so an untouched style centres text
            // vertically here, unlike Aspose.Cells, whose default vertical alignment is bottom.
            style.Alignment.Vertical = VerticalAlignment == TextAlignmentType.Top ? XLAlignmentVerticalValues.Top
                : VerticalAlignment == TextAlignmentType.Bottom ? XLAlignmentVerticalValues.Bottom : XLAlignmentVerticalValues.Center;
            style.Alignment.WrapText = IsTextWrapped;
            if (!string.IsNullOrEmpty(Custom))
            {
                style.NumberFormat.Format = Custom;
            }
            Apply(Borders[BorderType.LeftBorder], v => style.Border.LeftBorder = v, c => style.Border.LeftBorderColor = c);
            Apply(Borders[BorderType.RightBorder], v => style.Border.RightBorder = v, c => style.Border.RightBorderColor = c);
            Apply(Borders[BorderType.TopBorder], v => style.Border.TopBorder = v, c => style.Border.TopBorderColor = c);
            Apply(Borders[BorderType.BottomBorder], v => style.Border.BottomBorder = v, c => style.Border.BottomBorderColor = c);
        }

        private static void Apply(Border border, System.Action<XLBorderStyleValues> setStyle, System.Action<XLColor> setColor)
        {
            setStyle(border.LineStyle == CellBorderType.Thin ? XLBorderStyleValues.Thin
                : border.LineStyle == CellBorderType.Dashed ? XLBorderStyleValues.Dashed
                : border.LineStyle == CellBorderType.Thick ? XLBorderStyleValues.Thick : XLBorderStyleValues.None);
            if (border.LineStyle != CellBorderType.None && !border.Color.IsEmpty)
            {
                setColor(XLColor.FromColor(border.Color));
            }
        }
    }
}
