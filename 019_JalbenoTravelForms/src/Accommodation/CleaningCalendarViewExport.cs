/*
 * Builds a cleaning-calendar spreadsheet document for a period. It lays out a grid of apartments
 * against days, marking each day with the codes of its cleanings. Below the grid it adds a cost
 * table per cleaning-cost grouping mark, with Excel formulas for quantity, net, tax and gross,
 * plus subtotals and a grand total. CreateDoc sets the static services, document and base format,
 * then calls CreateHeader, FormatGridCells, CreateApartmentGroups and CreateCleaningCosts in that
 * order. All of these use the shared static state that CreateDoc sets.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using Jalbeno.Core;
using Jalbeno.Core.Forms.Properties;
using Jalbeno.Core.Interfaces;
using Jalbeno.Core.InversionOfControl;
using Jalbeno.DataClasses;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.DataClasses.Global;
using Jalbeno.Framework;
using Jalbeno.Framework.Annotations;
using Jalbeno.Framework.Document;
using Jalbeno.Framework.Extensions;
using Jalbeno.Framework.Tools;
using Enums = Jalbeno.Framework.Enums;

namespace Jalbeno.Travel.Forms.Accommodation
{
    /// <summary>
    /// Layout: column 0 holds group names and column 1 holds row names. Columns 2 to colCount+1
    /// hold one column per day, and the five columns after them hold price, quantity, net, tax and
    /// gross.
    /// </summary>
    public static class CleaningCalendarViewExport
    {
        /// <summary>
        /// Rows 0 to 2 are the header: caption and period, weekday names, and day numbers with the
        /// creation time.
        /// </summary>
        private const int Hfixedrowcount = 3;
        private const int Mincolwidth = 6;
        /// <summary>
        /// Minimum number of rows reserved beyond the apartment and cost rows. Sumrows - 3 is also
        /// the one subtotal row added to each group's span.
        /// </summary>
        private const int Sumrows = 4;
        /// <summary>
        /// Two label columns plus the five summary columns.
        /// </summary>
        private const int Sumcols = 7;

        /// <summary>
        /// Base format for the document. The helpers clone it before changing it per cell, except
        /// where CreateHeader assigns it directly.
        /// </summary>
        private static readonly TsFormat tsFormat = new TsFormat
                                                       {Font = ts_evt.DefaultFont, HorizontalAlignment = Enums.HAlign.Center, VerticalAlignment = Enums.VAlign.Middle};

        /// <summary>
        /// These statics are set by CreateDoc on every call, and the private helpers rely on that
        /// having happened first.
        /// </summary>
        private static IColorService m_colorService;
        private static ITaxService m_taxService;
        private static TsDocument m_doc;

        [NotNull]
        public static TsDocument CreateDoc(Zeitraum period, [NotNull] IList<ts_DataLocation> apartments,
                                           [NotNull] IList<IAppointment> cleanings)
        {
            // Resolved on each call so the helpers use the current registrations.
            m_colorService = Dependency.Resolve<IColorService>();
            m_taxService = Dependency.Resolve<ITaxService>();
            m_doc = new TsDocument();
            tsFormat.Border.SetForAllDefault();

            // Cast throws if any appointment is not a ts_DataCleaning. Cleanings without a
            // location or a cost are dropped, so the lookups below can read CleaningCost safely.
            var cleaningsList = cleanings.Cast<ts_DataCleaning>()
                .Where(a => a.LocationId > 0 && a.CleaningCost != null)
                .ToList();

            // Maps location id to cleaning date to cleanings. Dates are matched by exact DateTime
            // equality against period.Start plus whole days, so a cleaning only appears if its
            // time part matches period.Start.
            var cleaningLookup = cleaningsList.GroupBy(a => a.LocationId).ToDictionary(g => g.Key,
                                                                                       g =>
                                                                                       g.GroupBy(n => n.CleaningDate)
                                                                                           .ToDictionary(nn => nn.Key,
                                                                                                         nn =>
                                                                                                         nn.ToList()));
            // Same shape as above, but keyed by cleaning-cost id; it feeds the per-cost quantity
            // cells.
            var cleaningCostLookup = cleaningsList.GroupBy(a => a.CleaningCost.CleaningCostId).ToDictionary(g => g.Key,
                                                                                       g =>
                                                                                       g.GroupBy(n => n.CleaningDate)
                                                                                           .ToDictionary(nn => nn.Key,
                                                                                                         nn =>
                                                                                                         nn.ToList()));

            // Only costs overlapping the period get rows, sorted by name. Cleanings whose cost is
            // not in this list are shown in the grid but not priced.
            var cleaningCosts =
                ts_evt.DataCache.GetMasterDataList<ts_DataCleaningCost_C, ts_DataCleaningCost>().Where(
                    n => n.Period.OverlapsWith(period)).OrderBy(n=>n.Name).ToList();

            var appointmentRowCount = 0;
            var colCount = period.NumDays; //Anzahl Spalten

            var tableRowCount = apartments.Count; //Anzahl Rows
            // The +1 is the caption row for the net, tax and gross columns, placed directly after
            // the apartments.
            tableRowCount += cleaningCosts.Count + 1;
            tableRowCount += Hfixedrowcount;

            var groupCount = cleaningCosts.Select(a => a.CleaningType.GroupingMark).Distinct().Count();
            // Example: 5 apartments, 3 costs in 2 grouping marks and 7 days give tableRowCount 12.
            // That makes 12 + max(4, 3) = 16 rows and 14 columns. Apartments use rows 3 to 7 and
            // the caption is row 8. Cost rows with their 2 subtotals use rows 9 to 13, and row 15
            // is the total.
            TableElement table = new TableElement(m_doc, colCount + Sumcols, tableRowCount + Math.Max(Sumrows, groupCount + 1));
            
            // The order matters for widths: CreateHeader sets defaults first, and
            // CreateCleaningCosts later widens the day and net/tax/gross columns.
            CreateHeader(table, period, colCount);
            FormatGridCells(table, cleaningCosts, tableRowCount, colCount);
            CreateApartmentGroups(table, apartments, cleaningCosts, cleaningLookup, period, Hfixedrowcount, colCount, appointmentRowCount);
            CreateCleaningCosts(table, cleaningCosts, cleaningCostLookup, period, tableRowCount, colCount);

            m_doc.Elements.Add(table);

            return m_doc;
        }




        /// <summary>
        /// The decimal is converted to double for the numeric cell; formatString is "N2" or "C"
        /// here.
        /// </summary>
        private static void SetFormatAndValue([NotNull] CellElement cell, decimal value, string formatString)
        {
            SetFormat(cell);
            cell.SetNumericValue((double)value, formatString);
        }



        /// <summary>
        /// Detail cell style: right-aligned black text on light gray.
        /// </summary>
        private static void SetFormat([NotNull] CellElement cell)
        {
            TsFormat format = (TsFormat) tsFormat.Clone();
            format.HorizontalAlignment = Enums.HAlign.Right;
            format.BackColor = Color.LightGray;
            format.ForeColor = Color.Black;
            cell.Format = format;
        }

        /// <summary>
        /// Subtotal style: the same as SetFormat, but on dark gray.
        /// </summary>
        private static void SetFormatSubTotal([NotNull] CellElement cell)
        {
            TsFormat format = (TsFormat) tsFormat.Clone();
            format.HorizontalAlignment = Enums.HAlign.Right;
            format.BackColor = Color.DarkGray;
            format.ForeColor = Color.Black;
            cell.Format = format;
        }



        /// <summary>
        /// Fills the cost table below the apartments, one block per grouping mark with a subtotal
        /// row, then the caption row and the final total row. Formulas use Excel A1 references, so
        /// row numbers are rowIndex + 1.
        /// </summary>
        private static void CreateCleaningCosts(TableElement table, List<ts_DataCleaningCost> cleaningCosts,
                                                Dictionary<int, Dictionary<DateTime, List<ts_DataCleaning>>>
                                                    cleaningLookupByCosts, Zeitraum period, int rowCount, int colCount)
        {
            // The sumRow* strings collect one group's cell references for its subtotal. The
            // sumTotal* strings collect the references of every group for the grand total.
            var sumRowUnder = string.Empty;
            var sumRowGross = string.Empty;
            var sumRowTax = string.Empty;
            var sumColNet = string.Empty;
            var sumColTax = string.Empty;
            var sumColGross = string.Empty;
            var sumTotalNet = string.Empty;
            var sumTotalTax = string.Empty;
            var sumTotalGross = string.Empty;
            // The VAT rate is read once, for the current date, and written into every tax formula
            // as a percentage.
            var tax = m_taxService.GetTaxValue(ts_DataTaxes.TaxType.Mehrwertsteuer, DateTime.Now);

            // rowIndex is the first cost row, and firstRowIndex is the caption row directly above
            // it.
            int rowIndex = rowCount - cleaningCosts.Count;
            int firstRowIndex = rowIndex - 1;
            CellElement cell = table.Rows[rowIndex].Cells[0];
            // ReSharper disable once TooWideLocalVariableScope
            CellElement subCell;
            int currentRow = rowIndex;
            // Groups come out in GroupingMark order; within a group, costs keep the name order
            // from CreateDoc.
            foreach (var cleaningCostGroup in cleaningCosts.GroupBy(a => a.CleaningType.GroupingMark).OrderBy(a=>a.Key))
            {
                //current group
                cell.Format = tsFormat.Clone(Color.Gray);
                cell.Format.ForeColor = Color.White;
                cell.Text = cleaningCostGroup.Key;
                // The span covers the group's cost rows plus its subtotal row, which is count + 1.
                cell.RowSpan = cleaningCostGroup.Count() + Sumrows - 3;
                // Jumps to the first row of the next group. After the last group this is the row
                // after the last subtotal, which exists because at least groupCount + 1 extra rows
                // were reserved.
                cell = table.Rows[currentRow + cleaningCostGroup.Count() + Sumrows - 3].Cells[0];
                currentRow += cleaningCostGroup.Count() + Sumrows - 3;
                foreach (var cleaningCost in cleaningCostGroup)
                {
                    //current cost
                    subCell = table.Rows[rowIndex].Cells[1];
                    subCell.Format = tsFormat.Clone(Color.LightGray);
                    subCell.Text = cleaningCost.Name;
                    string subTotalCol = string.Empty;

                    // Every day cell gets the detail format and a width of 10, which overrides the
                    // header width for the day columns.
                    for (var i = 0; i < colCount; i++)
                    {
                        subCell = table.Rows[rowIndex].Cells[i + 2];
                        SetFormat(subCell);
                        subCell.Col.ColWidth = 10;

                        DateTime cleaningDay = period.Start.AddDays(i);
                        Dictionary<DateTime, List<ts_DataCleaning>> cleaningLookup;
                        List<ts_DataCleaning> subjects;
                        // A value is written only when both lookups hit. Other days stay blank but
                        // formatted and are left out of the quantity formula.
                        if (cleaningLookupByCosts.TryGetValue(cleaningCost.CleaningCostId, out cleaningLookup) &&
                            cleaningLookup.TryGetValue(cleaningDay, out subjects))
                        {
                            decimal quantity = subjects.Sum(n => n.Quantity);
                            SetFormatAndValue(table.Rows[rowIndex].Cells[i + 2], quantity, "N2");
                            // Example: day 0 on rowIndex 9 adds the reference "C10".
                            subTotalCol = subTotalCol.Add(String.Format("{0}{1}", GetExcelColumnName(i + 2), rowIndex + 1), "+");
                        }
                    }
                    var row = table.Rows[rowIndex];
                    SetFormatAndValue(row.Cells[colCount + 2], cleaningCost.NetPrice, "C");
                    // The quantity sum formula stays empty when the cost has no cleanings in the
                    // period.
                    row.Cells[colCount + 3].Formula = subTotalCol;
                    row.Cells[colCount + 3].FormatString = "N2";
                    SetFormat(row.Cells[colCount + 3]);
                    // Net = quantity × price. With colCount 7 and rowIndex 9 this gives "K10*J10".
                    row.Cells[colCount + 4].Formula = string.Format("{0}{1}*{2}{3}", GetExcelColumnName(colCount + 3),
                                                            rowIndex + 1, GetExcelColumnName(colCount + 2), rowIndex + 1);
                    row.Cells[colCount + 4].FormatString = "C";
                    SetFormat(row.Cells[colCount + 4]);
                    sumRowUnder = sumRowUnder.Add(String.Format("{0}{1}", GetExcelColumnName(colCount + 4), rowIndex + 1), "+");
                    sumColNet = sumColNet.Add(String.Format("{0}{1}", GetExcelColumnName(colCount + 4), rowIndex + 1), "+");
                    // With colCount 7, rowIndex 9 and a rate of 10 this gives "L10*10%".
                    row.Cells[colCount + 5].Formula = String.Format("{0}{1}*{2}%", GetExcelColumnName(colCount + 4), rowIndex + 1, tax);
                    row.Cells[colCount + 5].FormatString = "C";
                    SetFormat(row.Cells[colCount + 5]);
                    sumRowTax = sumRowTax.Add(String.Format("{0}{1}", GetExcelColumnName(colCount + 5), rowIndex + 1), "+");
                    sumColTax = sumColTax.Add(String.Format("{0}{1}", GetExcelColumnName(colCount + 5), rowIndex + 1), "+");
                    
                    // Gross = net + tax, for example "L10+M10".
                    row.Cells[colCount + 6].Formula = String.Format("{0}{1}+{2}{3}", GetExcelColumnName(colCount + 4),
                                                                    rowIndex + 1, GetExcelColumnName(colCount + 5),
                                                                    rowIndex + 1);
                    row.Cells[colCount + 6].FormatString = "C";
                    SetFormat(row.Cells[colCount + 6]);
                    sumColGross = sumColGross.Add(String.Format("{0}{1}", GetExcelColumnName(colCount + 6), rowIndex + 1), "+");
                    sumRowGross = sumRowGross.Add(String.Format("{0}{1}", GetExcelColumnName(colCount + 6), rowIndex + 1), "+");
                    rowIndex++;
                }
                //subtotal row
                for (int i = 0; i < colCount; i++)
                {
                    subCell = table.Rows[rowIndex].Cells[i + 2];
                    SetFormatSubTotal(subCell);
                    subCell.Col.ColWidth = 10;
                }
                subCell = table.Rows[rowIndex].Cells[1];
                subCell.Format = tsFormat.Clone(Color.DarkGray);
                subCell.Text = Resources.ApartmentExcelExport_Sum;

                // The price and quantity cells of the subtotal row are only styled; they get no
                // formula.
                var subRow = table.Rows[rowIndex];
                SetFormatSubTotal(subRow.Cells[colCount + 2]);
                SetFormatSubTotal(subRow.Cells[colCount + 3]);
                subRow.Cells[colCount + 4].Formula = sumRowUnder;
                subRow.Cells[colCount + 4].FormatString = "C";
                SetFormatSubTotal(subRow.Cells[colCount + 4]);
                // The group's references are added to the grand total, then cleared so the next
                // group's subtotal starts empty.
                sumTotalNet = sumTotalNet.Add(sumRowUnder, "+");
                sumRowUnder = string.Empty;

                subRow.Cells[colCount + 5].Formula = sumRowTax;
                subRow.Cells[colCount + 5].FormatString = "C";
                SetFormatSubTotal(subRow.Cells[colCount + 5]);
                sumTotalTax = sumTotalTax.Add(sumRowTax, "+");
                sumRowTax = string.Empty;

                subRow.Cells[colCount + 6].Formula = sumRowGross;
                subRow.Cells[colCount + 6].FormatString = "C";
                SetFormatSubTotal(subRow.Cells[colCount + 6]);
                sumTotalGross = sumTotalGross.Add(sumRowGross, "+");
                sumRowGross = string.Empty;



                rowIndex++;
            }
            // The caption row sits above the first cost row. Widening net, tax and gross to 20
            // overrides the header's 15 for the net column.
            var row1 = table.Rows[firstRowIndex];
            SetFormat(row1.Cells[colCount + 4]);
            row1.Cells[colCount + 4].Col.ColWidth = 20;
            SetFormat(row1.Cells[colCount + 5]);
            row1.Cells[colCount + 5].Col.ColWidth = 20;
            SetFormat(row1.Cells[colCount + 6]);
            row1.Cells[colCount + 6].Col.ColWidth = 20;
            row1.Cells[colCount + 4].Text = Resources.ApartmentExcelExport_Net;
            row1.Cells[colCount + 5].Text = Resources.ApartmentExcelExport_Tax;
            row1.Cells[colCount + 6].Text = Resources.ApartmentExcelExport_Gross;


            //total row
            var totalRow = table.Rows[table.Rows.Count - 1];
            totalRow.Cells[colCount + 3].Text = Resources.ApartmentExcelExport_Total;
            SetFormat(totalRow.Cells[colCount + 3]);
            totalRow.Cells[colCount + 4].Formula = sumTotalNet;
            totalRow.Cells[colCount + 4].FormatString = "C";
            SetFormat(totalRow.Cells[colCount + 4]);
            totalRow.Cells[colCount + 5].Formula = sumTotalTax;
            totalRow.Cells[colCount + 5].FormatString = "C";
            SetFormat(totalRow.Cells[colCount + 5]);
            totalRow.Cells[colCount + 6].Formula = sumTotalGross;
            totalRow.Cells[colCount + 6].FormatString = "C";
            SetFormat(totalRow.Cells[colCount + 6]);
        }

        /// <summary>
        /// Writes apartment names into column 1 starting at rowIndex, with each location group's
        /// name spanning its apartments in column 0. Each day cell gets the codes of that day's
        /// cleanings.
        /// </summary>
        private static void CreateApartmentGroups(TableElement table, IList<ts_DataLocation> apartments,
                                                  List<ts_DataCleaningCost> cleaningCosts,
                                                  Dictionary<int, Dictionary<DateTime, List<ts_DataCleaning>>>
                                                      cleaningLookup, Zeitraum period, int rowIndex, int colCount, int appointmentRowCount)
        {
            // Groups are ordered by group Sort, and apartments without a group come last through
            // short.MaxValue.
            foreach (var apptGroup in apartments.OrderBy(a => a.Sort).GroupBy(a => a.LocationGroup).OrderBy(a => a.Key == null ? short.MaxValue : a.Key.Sort))
            {
                // rowSpan counts the apartment rows written for this group and becomes the span of
                // the group cell.
                var rowSpan = 0;
                var groupCell = table.Rows[rowIndex].Cells[0];

                if (apptGroup.Key != null)
                {
                    // A null group leaves the group cell's text unset, though it still gets its
                    // span and styling.
                    groupCell.Text = apptGroup.Key.Name;
                }

                foreach (var appt in apptGroup.OrderBy(n => n.Sort))
                {
                    if (rowIndex >= table.Rows.Count - cleaningCosts.Count - 1)
                    {
                        break;
                    }

                    rowSpan++;

                    var cell = table.Rows[rowIndex].Cells[1];
                    cell.Text = appt.Name;
                    cell.Format = tsFormat.Clone(Color.LightGray);
                    cell.Col.ColAutoWidth = true;

                    // rowIndex is advanced before the day cells are filled, so they use rowIndex -
                    // 1.
                    rowIndex++;
                    Dictionary<DateTime, List<ts_DataCleaning>> dayLookup;
                    if (cleaningLookup.TryGetValue(appt.LocationId, out dayLookup))
                    {
                        for (var i = 0; i < colCount; i++)
                        {
                            DateTime newDate = period.Start.AddDays(i);
                            List<ts_DataCleaning> subjects;
                            if (dayLookup.TryGetValue(newDate, out subjects))
                            {
                                // Several cleanings on one day are shown as their cost codes,
                                // comma-separated.
                                table.Rows[rowIndex - 1].Cells[i + 2].Text =
                                    subjects.JoinToString(", ", n => n.CleaningCost.Code);
                            }
                        }
                    }
                }
                if (appointmentRowCount == 0)
                {
                    groupCell.RowSpan = rowSpan;
                    
                }
                else
                {
                    groupCell.RowSpan = appointmentRowCount - rowSpan + 2;
                }
                
                groupCell.Format = tsFormat.Clone(Color.Gray);
                groupCell.Format.ForeColor = Color.White;
                groupCell.Col.ColAutoWidth = true;
                appointmentRowCount = 0;
            }
        }

        /// <summary>
        /// Gives each apartment-by-day cell a cloned base format with single left and right
        /// borders. The row range stops before the caption row, so it covers exactly the apartment
        /// rows.
        /// </summary>
        private static void FormatGridCells(TableElement table, List<ts_DataCleaningCost> cleaningCosts, int rowCount, int colCount)
        {
            for (var row = Hfixedrowcount; row < rowCount - cleaningCosts.Count - 1; row++)
            {
                for (var col = 2; col < colCount + 2; col++)
                {
                    var cell = table.Rows[row].Cells[col];
                    cell.Format = (TsFormat)tsFormat.Clone();
                    cell.Format.Border.Left.BorderStyle = TsBorder.TsBorderStyle.Single;
                    cell.Format.Border.Right.BorderStyle = TsBorder.TsBorderStyle.Single;
                }
            }
        }

        /// <summary>
        /// Sets the default column widths and writes the three header rows: caption and period
        /// span, weekday names, and day numbers with the creation timestamp.
        /// </summary>
        private static void CreateHeader(TableElement table, Zeitraum period, int colCount)
        {
            CellElement cell;

            foreach (ColElement col in table.Cols)
            {
                col.ColWidth = Mincolwidth;
            }

            // The price, quantity and net columns are widened to 15; CreateCleaningCosts later
            // widens net to 20.
            table.Cols[colCount + 2].ColWidth = 15;
            table.Cols[colCount + 3].ColWidth = 15;
            table.Cols[colCount + 4].ColWidth = 15;

            cell = table.Rows[0].Cells[0];
            cell.Format = tsFormat;
            cell.Format.ForeColor = Color.Black;
            cell.Text = Resources.ApartmentExcelExport_GroupHeader;
            cell.ColSpan = 2;
            cell.RowSpan = 2;

            //Erstellungsdatum
            cell = table.Rows[2].Cells[0];
            // Changes whichever format the cell already has and sets a smaller 8-point font in the
            // same family.
            cell.Format.Border.Top.Width = 0;
            cell.Format.Font = new Font(cell.Format.Font.FontFamily, 8);
            cell.ColSpan = 2;
            // "g" is the culture's short date plus short time.
            cell.Text = (DateTime.Now).ToString("g");

            //Datum Zeitraum
            var days = period.Days.ToList();
            cell = table.Rows[0].Cells[2];
            cell.Format = tsFormat;
            cell.ColSpan = days.Count;
            cell.Text = period.ToString();

            //Kalendereintragungen von-bis
            for (var col = 0; col < days.Count; col++)
            {
                table.Cols[col + 2].ColWidth = Mincolwidth;
                var cellDay = table.Rows[1].Cells[col + 2];
                var cellNumberDay = table.Rows[2].Cells[col + 2];
                var day = days[col];
                // One clone carries the date's color and is shared by the weekday cell and the
                // day-number cell.
                var color = m_colorService.GetColorForDate(day);
                var format = (TsFormat)tsFormat.Clone();
                format.BackColor = color;
                cellDay.Text = day.ToString("ddd");
                cellDay.Format = format;
                cellNumberDay.Value = day;
                // The cell keeps the full date as its value and shows only the day of the month.
                cellNumberDay.FormatString = "dd";
                cellNumberDay.Format = format;
            }
        }

        /// <summary>
        /// Converts a zero-based column index to Excel letters, base-26 without a zero digit. 0
        /// gives "A" and 25 gives "Z". For 26, the first pass gives "A" and sets colindex to 0, the
        /// second pass gives "AA" and sets it to -1, ending the loop. 27 gives "AB".
        /// </summary>
        [NotNull]
        private static string GetExcelColumnName(int colindex)
        {
            string colName = string.Empty;

            do
            {
                colName = Convert.ToChar(65 + colindex%26) + colName;
                colindex = colindex/26 - 1;
            } while (colindex >= 0);

            return colName;
        }
    }
}
