/*
 * Names the four calendar layouts: day, week, month and timeline month.
 */
namespace Jalbeno.Core.Forms.CalendarView
{
    public enum CalendarViewType
    {
        DayView,
        WeekView,
        MonthView,
        TimelineMonthView
    }
}
