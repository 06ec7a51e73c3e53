/*
 * Writes every table of a document into the first worksheet of a new workbook, one below the other
 * with one empty row between them, then saves it. Each cell gets a formula, else a value, else its
 * text, and a style built from its format; spanned cells are merged. Widths are set by column
 * index, so a later table's widths overwrite an earlier one's at the same index.
 */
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
            // Row where the next table starts; after a table of 3 rows written from row 0, the
            // next one starts at row 4.
            var rowOffset = 0;
            foreach (var table in document.Elements.OfType<TableElement>())
            {
                for (int colIndex = 0; colIndex < table.Cols.Count; colIndex++)
                {
                    // Zero or negative widths leave the workbook's default width.
                    if (table.Cols[colIndex].ColWidth > 0)
                    {
                        cells.SetColumnWidth(colIndex, table.Cols[colIndex].ColWidth);
                    }
                }
                for (int rowIndex = 0; rowIndex < table.Rows.Count; rowIndex++)
                {
                    for (int colIndex = 0; colIndex < table.Cols.Count; colIndex++)
                    {
                        var element = table.Rows[rowIndex].Cells[colIndex];
                        var cell = cells[rowOffset + rowIndex, colIndex];
                        // A formula wins over a value, and a value over text; the stored formula
                        // has no leading equals sign, so it is added here.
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
                            // A RowSpan of 2 and a ColSpan of 3 at sheet row 5, column 1 merges
                            // rows 5 and 6 across columns 1 to 3.
                            cells.Merge(rowOffset + rowIndex, colIndex, element.RowSpan, element.ColSpan);
                        }
                    }
                }
                rowOffset += table.Rows.Count + 1;
            }
            workbook.Save(fileName);
        }

        private static Style ToStyle(CellElement element)
        {
            // The number format comes from the cell's own format string only, not from the
            // column's, which DisplayText would fall back to.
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

        private static void Set(Border border, TsBorder.TsBorderLine line)
        {
            // Dotted and dashed both become dashed; any other style, doubled included, becomes
            // thick for widths above 1 and thin otherwise, so SetForAllBold at width 1 gives thin
            // lines.
            border.LineStyle = line.BorderStyle == TsBorder.TsBorderStyle.none ? CellBorderType.None
                : line.BorderStyle == TsBorder.TsBorderStyle.Dashed || line.BorderStyle == TsBorder.TsBorderStyle.dotted ? CellBorderType.Dashed
                : line.Width > 1 ? CellBorderType.Thick : CellBorderType.Thin;
            border.Color = line.Color;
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
                    // The current culture's currency symbol at save time is put in brackets after
                    // a two-decimal number with thousands groups.
                    return "#,##0.00 [$" + System.Globalization.CultureInfo.CurrentCulture.NumberFormat.CurrencySymbol + "]";
                default:
                    return formatString;
            }
        }
    }
}
