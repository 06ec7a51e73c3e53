/*
 * Builds a printable table document showing apartment bookings over a period. Rows from 3 on are
 * days. Columns 0 to 2 hold month, weekday and day number. Columns from 3 on belong to apartments,
 * which are grouped by location group, and each apartment gets one sub-column per parallel
 * booking. Group names go in row 1 and apartment names in row 2. CreateDoc first sizes the table
 * using the column-count helpers, then writes the day labels and styles the grid. It then places
 * each booking as a cell spanning several rows, picking a free sub-column through a set of
 * occupied rectangles. Finally it draws the thick separator lines.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using Jalbeno.Core;
using Jalbeno.DataClasses;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.Framework;
using Jalbeno.Framework.Document;
using Jalbeno.Framework.Enums;
using Jalbeno.Framework.Extensions;
using Jalbeno.Framework.Tools;
using Global = Jalbeno.DataClasses.Global;
using InversionOfControl = Jalbeno.Core.InversionOfControl;

namespace Jalbeno.Travel.Forms.Accommodation
{
    public static class AccommodationCalendarViewExport
    {
        #region Methods

        /// <summary>
        /// getProductionText supplies each booking's cell text. A non-null result from getBackColor
        /// overrides the booking's own back color. Every entry in appointments must be an
        /// AccommodationCalendarViewAppointment, or the Cast below throws InvalidCastException.
        /// </summary>
        public static TsDocument CreateDoc(Zeitraum period,
            IList<ts_DataLocation> apartments,
            IList<IAppointment> appointments,
            Func<AccommodationCalendarViewAppointment, string> getProductionText,
            Func<AccommodationCalendarViewAppointment, Color?> getBackColor)
        {
            var rowContainingStageSeparator = new List<RowElement>();
            var colContainingApartmentSeparator = new List<ColElement>();
            var apartmentLookup = new Dictionary<ts_DataLocation, ColElement>();
            var doc = new TsDocument();
            var basicFormat = new TsFormat()
            {
                Font = Global.ts_evt.DefaultFont,
                HorizontalAlignment = HAlign.Center,
                VerticalAlignment = VAlign.Center,
            };
            basicFormat.Border.SetForAllDefault();

            // Sorting before grouping keeps apartments in Sort order inside each group, because
            // GroupBy preserves element order. Apartments without a group form a null-key group,
            // which is ordered as Int16.MaxValue and so goes after the usual groups.
            var apartmentGroups = apartments
                .OrderBy(a => a.Sort)
                .GroupBy(a => a.LocationGroup)
                .OrderBy(a => a.Key == null ? Int16.MaxValue : a.Key.Sort)
                .ToList();
            // Bookings without an apartment are left out. Each apartment's list is ordered by
            // Period, which lets GetAppointmentsDataColumnCount stop scanning at the first booking
            // that starts later.
            var appointmentLookup = appointments
                .Cast<AccommodationCalendarViewAppointment>()
                .Where(a => a.TravelStep.ApartmentId.HasValue)
                .GroupBy(a => a.TravelStep.ApartmentId.Value)
                .ToDictionary(
                    g => g.Key,
                    g => g.OrderBy(a => a.Period)
                        .ToList());
            // Three rows precede the first day, so a period of N days gives N + 3 rows.
            int rowCount = period.NumDays + 3;
            // Three label columns come first, then one column per apartment, plus one more for
            // each additional booking that runs in parallel.
            int colCount = GetApartmentDataColumnCount(apartmentGroups, appointmentLookup) + 3;

            // Create table
            var table = new TableElement(doc, colCount, rowCount);
            table.Cols[0].ColAutoWidth = true;
            table.Cols[1].ColAutoWidth = true;
            table.Cols[2].ColAutoWidth = true;

            // write days
            var colorService = InversionOfControl.Dependency.Resolve<IColorService>();
            // offset is the next free day row. Each month writes its days below the previous
            // month's.
            int offset = 3;
            foreach (var month in period.Month)
            {
                var monthPeriod = month.GetZeitraum();
                // Only the part of each month inside the period gets rows. A period that starts
                // mid-month therefore gives its first month fewer rows.
                var monthOverlappingPeriod = monthPeriod.GetOverlappingPeriod(period);
                if (monthOverlappingPeriod.HasValue)
                {
                    var overlappingPeriod = monthOverlappingPeriod.Value;
                    var days = overlappingPeriod.Days.ToList();

                    var monthCell = table.Rows[offset].Cells[0];
                    monthCell.Format = basicFormat;
                    monthCell.RowSpan = days.Count;
                    monthCell.Text = month.GetMonthName();

                    // all days
                    for (int i = offset; i < offset + days.Count; i++)
                    {
                        var weekDayCell = table.Cols[1].Cells[i];
                        var dayCell = table.Cols[2].Cells[i];
                        var day = days[i - offset];
                        var color = colorService.GetColorForDate(day);
                        // Each day row gets its own clone, so setting BackColor does not change
                        // basicFormat, which many other cells share.
                        var format = (TsFormat)basicFormat.Clone();
                        format.BackColor = color;
                        weekDayCell.Text = day.ToString("ddd");
                        weekDayCell.Format = format;
                        dayCell.Text = day.ToString("dd");
                        dayCell.Format = format;
                    }

                    offset += days.Count;
                    // The last row of each month is remembered so that its bottom border can be
                    // drawn solid below.
                    rowContainingStageSeparator.Add(table.Rows[offset - 1]);
                }
            }

            // write grid
            for (int rowIndex = 3; rowIndex < rowCount; rowIndex++)
            {
                for (int colIndex = 3; colIndex < colCount; colIndex++)
                {
                    var cell = table.Cols[colIndex].Cells[rowIndex];
                    // Every grid cell gets its own format. The border edits further down then
                    // change only that cell; on the shared basicFormat they would change every
                    // cell.
                    cell.Format = (TsFormat)basicFormat.Clone();
                    cell.Format.Border.SetColorForAll(Color.Gray);
                    cell.Format.Border.SetStyleForAll(TsBorder.TsBorderStyle.Dashed);
                    // The table's last column closes with a solid black right border instead of
                    // the dashed gray one.
                    if (colIndex == table.Cols.Count - 1)
                    {
                        cell.Format.Border.Right.Color = Color.Black;
                        cell.Format.Border.Right.BorderStyle = TsBorder.TsBorderStyle.Single;
                    }
                }
            }
            foreach (var rowElement in rowContainingStageSeparator)
            {
                for (int colIndex = 3; colIndex < colCount; colIndex++)
                {
                    var cell = rowElement.Cells[colIndex];
                    cell.Format = (TsFormat)cell.Format.Clone();
                    cell.Format.Border.Bottom.BorderStyle = TsBorder.TsBorderStyle.Single;
                    cell.Format.Border.Bottom.Color = Color.Black;
                }
            }

            // appointments and apartments
            var usedCellsSet = new HashSet<Rectangle>(new RectangleOverlappingEqualityComparer());
            int colOffset = 3;
            foreach (var apartmentGroup in apartmentGroups)
            {
                var stageCell = table.Cols[colOffset].Cells[1];
                // The group name in row 1 spans all sub-columns of all apartments in the group.
                // The null-key group gets an empty caption.
                stageCell.Text = apartmentGroup.Key == null ? String.Empty : apartmentGroup.Key.Name;
                stageCell.Format = basicFormat;
                stageCell.ColSpan = GetApartmentDataColumnCount(apartmentGroup, appointmentLookup);
                // The group's first column is recorded so a thick left separator can be drawn
                // there later.
                colContainingApartmentSeparator.Add(stageCell.Col);
                foreach (var apartment in apartmentGroup)
                {
                    // This is the apartment's first sub-column. It is what apartmentLookup maps
                    // the apartment to.
                    var apartmentCell = table.Cols[colOffset];
                    var dataCell = apartmentCell.Cells[2];
                    dataCell.Text = apartment.ShortName;
                    dataCell.Format = basicFormat;
                    var apartmentAppointments = appointmentLookup
                        .GetOrDefault(apartment.LocationId);
                    int dataColCount = GetAppointmentsDataColumnCount(apartmentAppointments);
                    for (int overlapIndex = 0; overlapIndex < dataColCount; overlapIndex++)
                    {
                        table.Cols[colOffset + overlapIndex].ColWidth = 23d;
                        // Inner borders between sub-columns of the same apartment are removed so
                        // they read as one apartment column. The last sub-column keeps its right
                        // border. This relies on the grid loop above having given each cell its
                        // own format clone.
                        if (dataColCount > 1
                            && overlapIndex < dataColCount - 1)
                        {
                            for (int rowIndex = 3; rowIndex < rowCount; rowIndex++)
                            {
                                table.Cols[colOffset + overlapIndex].Cells[rowIndex].Format.Border.Right.BorderStyle = TsBorder.TsBorderStyle.None;
                                table.Cols[colOffset + overlapIndex + 1].Cells[rowIndex].Format.Border.Left.BorderStyle = TsBorder.TsBorderStyle.None;
                            }
                        }
                    }
                    dataCell.ColSpan = dataColCount;
                    if (apartmentAppointments != null)
                    {
                        foreach (var appointment in apartmentAppointments)
                        {
                            // for full day appointments we cannot use the period since there are converted to the end of the day
                            var comparePeriod = GetComparePeriod(appointment);
                            // Bookings that do not overlap the period get no cell.
                            var overlappingPeriod = comparePeriod.GetOverlappingPeriod(period, PeriodComparisonType.OverlapsExclusiveBorder);
                            if (overlappingPeriod.HasValue)
                            {
                                // Row of the first day shown: the days from the period start to
                                // the overlap start, plus 3 header rows, minus 1. If NumDays
                                // counts both ends, an overlap starting on the first day gives 1 +
                                // 3 - 1 = row 3, the first day row.
                                var offsetDays = new Zeitraum(period.Start, overlappingPeriod.Value.Start).NumDays + 3 - 1;
                                // endRow is inclusive, so a two-day overlap starting at row 3 ends
                                // at row 4.
                                int endRow = offsetDays + overlappingPeriod.Value.NumDays - 1;
                                // Takes the leftmost sub-column of this apartment whose rows are
                                // still free between startRow and endRow. It throws if every
                                // sub-column is taken.
                                int colIndex = GetAppointmentColumnIndex(colOffset, dataColCount - 1, offsetDays, endRow, usedCellsSet);
                                var aptCell = table.Cols[colIndex].Cells[offsetDays];
                                aptCell.RowSpan = endRow - offsetDays + 1;
                                aptCell.IsTextWrapped = true;
                                aptCell.Text = getProductionText(appointment);
                                var tsFormat = GetAppointmentBackColor(appointment, getBackColor(appointment));
                                // Without any color the cell shares basicFormat. Otherwise it gets
                                // a copy of basicFormat built with the chosen color.
                                if (tsFormat == null)
                                {
                                    aptCell.Format = basicFormat;
                                }
                                else
                                {
                                    aptCell.Format = basicFormat.Clone(tsFormat.Value);
                                }
                            }
                        }
                    }
                    apartmentLookup[apartment] = apartmentCell;
                    // The next apartment starts right after this apartment's sub-columns.
                    colOffset += dataCell.ColSpan;
                }
            }
            // A thick black line separates the apartment-name row from the first day row. It is
            // drawn as both row 2's bottom border and row 3's top border.
            for (int colIndex = 3; colIndex < colCount; colIndex++)
            {
                var cell = table.Rows[2].Cells[colIndex];
                cell.Format = (TsFormat)basicFormat.Clone();
                cell.Format.Border.Bottom.Width = 5;
                cell.Format.Border.Bottom.BorderStyle = TsBorder.TsBorderStyle.Single;
                cell.Format.Border.Bottom.Color = Color.Black;
                var nextcell = table.Rows[3].Cells[colIndex];
                nextcell.Format = (TsFormat)nextcell.Format.Clone();
                nextcell.Format.Border.Top.Width = 5;
                nextcell.Format.Border.Top.BorderStyle = TsBorder.TsBorderStyle.Single;
                nextcell.Format.Border.Top.Color = Color.Black;
            }
            // thick left border for each new group
            foreach (var col in colContainingApartmentSeparator.Skip(1))
            {
                // Skip(1) leaves the first group without a separator next to the day columns. The
                // line runs from the group-name row to the last day.
                for (int i = 1; i < rowCount; i++)
                {
                    var cell = col.Cells[i];
                    cell.Format = (TsFormat)cell.Format.Clone();
                    cell.Format.Border.Left.Width = 5;
                    cell.Format.Border.Left.BorderStyle = TsBorder.TsBorderStyle.Single;
                    cell.Format.Border.Left.Color = Color.Black;
                }
            }
            
            doc.Elements.Add(table);
            return doc;
        }

        /// <summary>
        /// When a booking ends exactly at midnight (hours and minutes zero), it is compared as
        /// ending one day earlier, with its start reduced to the date. For example, a stay from the
        /// 3rd at 14:00 to the 5th at 00:00 becomes the 3rd 00:00 to the 4th 00:00.
        /// </summary>
        private static Zeitraum GetComparePeriod(AccommodationCalendarViewAppointment appointment)
        {
            return (appointment.Period.End.Hour == 0 && appointment.Period.End.Minute == 0)
                ? new Zeitraum(appointment.Start.Date, appointment.End.AddDays(-1))
                : appointment.Period;
        }

        /// <summary>
        /// The override color wins, then the booking's own non-empty back color. Null means no
        /// color.
        /// </summary>
        private static Color? GetAppointmentBackColor(AccommodationCalendarViewAppointment appointment, Color? backColor)
        {
            if (backColor != null)
            {
                return backColor;
            }

            if (!appointment.Colors.IsBackColorEmpty)
            {
                return appointment.Colors.BackColor;
            }

            return null;
        }

        private static int GetAppointmentColumnIndex(int baseColumnIndex, int maxOffset, int startRow, int endRow, HashSet<Rectangle> usedCellsSet)
        {
            for (int i = 0; i <= maxOffset; i++)
            {
                // The rectangle has width 0 and height endRow - startRow, so both edges are
                // inclusive. Rectangle.Intersect then returns Empty only when columns differ or
                // the row ranges are disjoint. Rows 3–4 and rows 4–5 in one column intersect at
                // (col, 4, 0, 0), which is not Empty because col is at least 3. Rows 3–4 and rows
                // 5–6 do not intersect.
                var rect = new Rectangle(baseColumnIndex + i, startRow, 0, endRow - startRow);
                if (!usedCellsSet.Contains(rect))
                {
                    usedCellsSet.Add(rect);
                    return baseColumnIndex + i;
                }
            }

            throw new Exception("Not enought columns to find a place for the appointment");
        }

        private sealed class RectangleOverlappingEqualityComparer : IEqualityComparer<Rectangle>
        {
            public bool Equals(Rectangle x, Rectangle y)
            {
                // Intersect returns Rectangle.Empty when there is no intersection. Any overlap,
                // even one of zero width or height, counts as equal.
                return Rectangle.Intersect(x, y) != Rectangle.Empty;
            }

            public int GetHashCode(Rectangle r) // does not matter
            {
                // A constant hash sends every rectangle to the same bucket, so overlap-based
                // equality is checked against every stored rectangle regardless of position.
                return 1;
            }
        }

        #endregion

        #region Helpers

        private static int GetApartmentDataColumnCount(List<IGrouping<ts_DataLocationGroup, ts_DataLocation>> apartmentGroups, Dictionary<int, List<AccommodationCalendarViewAppointment>> appointmentLookup)
        {
            // The table needs the sum of all groups' apartment column counts.
            return apartmentGroups.Sum(ag => GetApartmentDataColumnCount(ag, appointmentLookup));
        }

        private static int GetApartmentDataColumnCount(IGrouping<ts_DataLocationGroup, ts_DataLocation> apartmentGroup, Dictionary<int, List<AccommodationCalendarViewAppointment>> appointmentLookup)
        {
            // An apartment without bookings still counts one column.
            return apartmentGroup.Sum(a => GetAppointmentsDataColumnCount(appointmentLookup.GetOrDefault(a.LocationId)));
        }

        /// <summary>
        /// Gets the maximum number of parallel overlapping appointments.
        /// </summary>
        private static int GetAppointmentsDataColumnCount(List<AccommodationCalendarViewAppointment> appointments)
        {
            // Null or a single booking needs one column.
            if (appointments == null || appointments.Count <= 1)
            {
                return 1;
            }

            int colCount = 0;
            // For each booking, counts it plus the following bookings in list order that start on
            // or before its end date, stopping at the first that starts later. The largest count
            // wins.
            for (int i = 0; i < appointments.Count; i++)
            {
                var appointment = GetComparePeriod(appointments[i]);
                int rowCount = 1;
                for (int j = i + 1; j < appointments.Count; j++)
                {
                    var otherAppointment = GetComparePeriod(appointments[j]);
                    // The comparison uses dates only, so a booking ending on the 3rd and the next
                    // starting on the 3rd count as parallel. For A 1st–3rd, B 3rd–5th and C 6th,
                    // scanning from A counts 2 and then breaks at C.
                    if (otherAppointment.Start.Date > appointment.End.Date)
                    {
                        break;
                    }

                    rowCount++;
                }
                colCount = Math.Max(colCount, rowCount);
            }
            return colCount;
        }
        #endregion
    }
}
