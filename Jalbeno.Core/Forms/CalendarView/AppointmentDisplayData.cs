namespace Jalbeno.Core.Forms.CalendarView
{
    /// <summary>
    /// The texts an appointment shows; each Init flag says the value was set.
    /// </summary>
    public class AppointmentDisplayData
    {
        public string Text { get; set; }
        public bool InitText { get; set; }
        public string Description { get; set; }
        public bool InitDescription { get; set; }
        public bool ShowStartTime { get; set; } = true;
        public bool InitShowStartTime { get; set; }
        public bool ShowEndTime { get; set; } = true;
        public bool InitShowEndTime { get; set; }
    }
}
