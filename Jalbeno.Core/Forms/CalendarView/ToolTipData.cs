namespace Jalbeno.Core.Forms.CalendarView
{
    /// <summary>
    /// The tool tip an appointment shows.
    /// </summary>
    public class ToolTipData
    {
        public string ToolTip { get; set; }
    }
}
