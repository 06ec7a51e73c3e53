/*
 * Implementers expose the times, resource, texts, colors and image a calendar reads, and raise
 * change notifications and format themselves.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using Jalbeno.Framework.Tools;

namespace Jalbeno.Framework
{
    /// <summary>
    /// Something shown in a calendar: a period on a resource.
    /// </summary>
    public interface IAppointment : INotifyPropertyChanged, IFormattable
    {
        DateTime CreatedOn { get; }
        DateTime LastChangedOn { get; }
        int Id { get; }
        DateTime Start { get; set; }
        DateTime End { get; set; }
        Zeitraum Period { get; }
        string AppointmentSubject { get; }
        string Description { get; }
        string Category { get; }
        eAppStatus AppStatus { get; }
        string Location { get; }
        string Key { get; }
        BackAndForeColor Colors { get; }
        bool Highlight { get; }
        bool AllDay { get; }
        Image AppointmentImage { get; }
        /// <summary>
        /// Start, End and ResourceId are the only members callers can set.
        /// </summary>
        int ResourceId { get; set; }
    }
}
