using System.Drawing;
using System.Linq;
using Aspose.Cells;
using Jalbeno.Framework.Enums;

namespace Jalbeno.Framework.Document
{
    /// <summary>
    /// Writes the tables of a document one below the other into a workbook: texts, values with their formats, formulas,
    /// merged cells, widths, colours and borders.
    /// </summary>
    public static class TsDocumentSpreadsheetWriter
    {
        public static void Save(TsDocument document, string fileName)
        {
            var workbook = new Workbook();
            var cells = workbook.Worksheets[0].Cells;
            var rowOffset = 0;
            foreach (var table in document.Elements.OfType<TableElement>())
            {
                foreach (var col in table.Cols.Where(c => c.ColWidth > 0))
                {
                    cells.SetColumnWidth(col.Index, col.ColWidth);
                }
                foreach (var row in table.Rows)
                {
                    foreach (var element in row.Cells)
                    {
                        var cell = cells[rowOffset + row.Index, element.Col.Index];
                        if (!string.IsNullOrEmpty(element.Formula))
                        {
                            cell.Formula = "=" + element.Formula;
                        }
                        else if (element.Value != null)
                        {
                            cell.PutValue(element.Value);
                        }
                        else if (element.Text != null)
                        {
                            cell.PutValue(element.Text);
                        }
                        cell.SetStyle(ToStyle(element));
                        if (element.RowSpan > 1 || element.ColSpan > 1)
                        {
                            cells.Merge(rowOffset + row.Index, element.Col.Index, element.RowSpan, element.ColSpan);
                        }
                    }
                }
                rowOffset += table.Rows.Count + 1;
            }
            workbook.Save(fileName);
        }

        private static Style ToStyle(CellElement element)
        {
            var style = new Style { IsTextWrapped = element.IsTextWrapped, Custom = NumberFormat(element.FormatString) };
            var format = element.Format;
            if (format == null)
            {
                return style;
            }
            style.ForegroundColor = format.BackColor;
            style.Font.Color = format.ForeColor;
            if (format.Font != null)
            {
                style.Font.Name = format.Font.Name;
                style.Font.Size = format.Font.SizeInPoints;
                style.Font.IsBold = format.Font.Bold;
            }
            style.HorizontalAlignment = format.HorizontalAlignment == HAlign.Center ? TextAlignmentType.Center
                : format.HorizontalAlignment == HAlign.Right ? TextAlignmentType.Right : TextAlignmentType.Left;
            style.VerticalAlignment = format.VerticalAlignment == VAlign.Top ? TextAlignmentType.Top
                : format.VerticalAlignment == VAlign.Bottom ? TextAlignmentType.Bottom : TextAlignmentType.Center;
            Set(style.Borders[BorderType.LeftBorder], format.Border.Left);
            Set(style.Borders[BorderType.RightBorder], format.Border.Right);
            Set(style.Borders[BorderType.TopBorder], format.Border.Top);
            Set(style.Borders[BorderType.BottomBorder], format.Border.Bottom);
            return style;
        }

        private static void Set(Border border, TsBorder tsBorder)
        {
            border.LineStyle = tsBorder.BorderStyle == TsBorder.TsBorderStyle.None ? CellBorderType.None
                : tsBorder.BorderStyle == TsBorder.TsBorderStyle.Dashed ? CellBorderType.Dashed
                : tsBorder.Width > 1 ? CellBorderType.Thick : CellBorderType.Thin;
            border.Color = tsBorder.Color;
        }

        /// <summary>
        /// .NET format strings as spreadsheet number formats: "N2" two decimals, "C" currency, others as they are.
        /// </summary>
        private static string NumberFormat(string formatString)
        {
            switch (formatString)
            {
                case null:
                case "":
                    return null;
                case "N2":
                    return "#,##0.00";
                case "C":
                    return "#,##0.00 [$" + System.Globalization.CultureInfo.CurrentCulture.NumberFormat.CurrencySymbol + "]";
                default:
                    return formatString;
            }
        }
    }
}
