using System.Drawing;

namespace Jalbeno.Core.Forms.CalendarView
{
    /// <summary>
    /// How an appointment is drawn; an empty colour leaves the default.
    /// </summary>
    public class AppointmentAppearanceData
    {
        public Color BackColor { get; set; }
    }
}
