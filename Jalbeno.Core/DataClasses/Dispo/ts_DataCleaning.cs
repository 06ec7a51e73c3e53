/*
 * Maps a cleaning row and presents it as an all-day appointment. Start is the cleaning date, End
 * is the following midnight, and the location id serves as the resource. Subject and category come
 * from the cleaning cost, which is queried by id on each access, as is its type. CreatedOn and
 * LastChangedOn both return the cleaning date.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using Jalbeno.Framework;
using Jalbeno.Framework.Tools;

namespace Jalbeno.DataClasses.Dispo
{
    /// <summary>
    /// A cleaning of a location on a day: a quantity of one cleaning cost. As an appointment it covers that day.
    /// </summary>
    [Table("ts_cleaning", "cleaningid")]
    public class ts_DataCleaning : ts_DataObject, IAppointment
    {
        public int CleaningId { get; set; }
        public int LocationId { get; set; }
        public int? CleaningCostId { get; set; }
        public DateTime CleaningDate { get; set; }
        public decimal Quantity { get; set; }
        public string Notes { get; set; }

        /// <summary>
        /// Runs a query on every read, so AppointmentSubject and Category each query again. The
        /// result is null without an id or when no row matches.
        /// </summary>
        public ts_DataCleaningCost CleaningCost => CleaningCostId.HasValue ? Load<ts_DataCleaningCost>(null, "cleaningcostid = @p0", CleaningCostId.Value).FirstOrDefault() : null;

        public event PropertyChangedEventHandler PropertyChanged;

        public DateTime CreatedOn => CleaningDate;

        public DateTime LastChangedOn => CleaningDate;

        public int Id => CleaningId;

        [NotStored]
        public DateTime Start
        {
            get => CleaningDate;
            // Setting drops the time of day: 14:30 on a day becomes midnight of that day.
            set => CleaningDate = value.Date;
        }

        [NotStored]
        public DateTime End
        {
            get => CleaningDate.AddDays(1);
            // The value is ignored; End always follows Start by exactly one day.
            set { }
        }

        /// <summary>
        /// Spans one whole day, from the cleaning date's midnight to the next midnight.
        /// </summary>
        public Zeitraum Period => new Zeitraum(Start, End);

        public string AppointmentSubject => CleaningCost?.Code;

        public string Description => Notes;

        public string Category => CleaningCost?.CleaningType?.Name;

        public eAppStatus AppStatus => eAppStatus.Busy;

        public string Location => null;

        /// <summary>
        /// Id 42 gives "Cleaning42".
        /// </summary>
        public string Key => "Cleaning" + CleaningId;

        public BackAndForeColor Colors => new BackAndForeColor(Color.Empty, Color.Empty);

        public bool Highlight => false;

        public bool AllDay => true;

        public Image AppointmentImage => null;

        [NotStored]
        public int ResourceId
        {
            get => LocationId;
            set => LocationId = value;
        }

        public string ToString(string format, IFormatProvider formatProvider) => AppointmentSubject;
    }
}
