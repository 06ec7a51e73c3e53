// Stand-in for the DevExpress scheduler's drag and resize events (DevExpress is not served): the appointment and its
// new place.
using System;

namespace DevExpress.XtraScheduler
{
    public class AppointmentChangedEventArgs : EventArgs
    {
        public Appointment Appointment { get; set; }

        public DateTime NewStart { get; set; }

        public DateTime NewEnd { get; set; }

        public object NewResourceId { get; set; }

        /// <summary>
        /// Set by the handler to refuse the change.
        /// </summary>
        public bool Cancel { get; set; }
    }
}
