/*
 * A single day-based travel step, saved to ts_travelstep and shown as an all-day appointment. Its
 * dates are kept without time, and the appointment members turn them into full days, from the
 * start of the first day to the last tick of the last day. Property setters go through Set, which
 * raises PropertyChanged only on a real change. The step looks up its travel, type, apartment and
 * invoice recipient by id; only the travel is cached, and Save copies that cached travel's id into
 * TravelId.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Runtime.CompilerServices;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.DataClasses.Personal;
using Jalbeno.Framework;
using Jalbeno.Framework.Extensions;
using Jalbeno.Framework.Tools;

namespace Jalbeno.DataClasses
{
    /// <summary>
    /// Only Booked makes the appointment Busy; Waiting and Canceled both show as Tentative.
    /// </summary>
    public enum TravelBookingStatus
    {
        Waiting,
        Booked,
        Canceled
    }

    /// <summary>
    /// One step of a travel: a journey or an overnight stay in an apartment from StartDate to EndDate (days).
    /// As an appointment it runs from the start of the first day to the end of the last.
    /// </summary>
    [Table("ts_travelstep", "travelstepid")]
    public class ts_DataTravelStep : ts_DataClass, IAppointment
    {
        private int m_travelStepId;
        private int m_travelId;
        private int? m_stepTypeId;
        private int m_sort;
        private bool? m_payedByTravler;
        private decimal m_costs;
        private decimal m_dailyCosts;
        private TravelBookingStatus m_bookingStatus;
        private DateTime m_startDate;
        private DateTime? m_endDate;
        private string m_notes;
        private int? m_apartmentId;
        private int? m_invoiceId;
        private int? m_parentStepId;
        private bool m_isLocked;
        private int? m_differentInvoiceRecipientId;
        private string m_organisation;
        private string m_from;
        private string m_destination;
        /// <summary>
        /// Cached travel, filled by the Travel getter or setter; Save reads its TravelId.
        /// </summary>
        private ts_DataTravel m_travel;

        public int TravelStepId { get => m_travelStepId; set => Set(ref m_travelStepId, value); }
        public int TravelId { get => m_travelId; set => Set(ref m_travelId, value); }
        public int? StepTypeId { get => m_stepTypeId; set => Set(ref m_stepTypeId, value); }
        public int Sort { get => m_sort; set => Set(ref m_sort, value); }
        public bool? PayedByTravler { get => m_payedByTravler; set => Set(ref m_payedByTravler, value); }
        public decimal Costs { get => m_costs; set => Set(ref m_costs, value); }
        public decimal DailyCosts { get => m_dailyCosts; set => Set(ref m_dailyCosts, value); }
        public TravelBookingStatus BookingStatus { get => m_bookingStatus; set => Set(ref m_bookingStatus, value); }
        /// <summary>
        /// Any time of day is cut off, so the step always starts at midnight.
        /// </summary>
        public DateTime StartDate { get => m_startDate; set => Set(ref m_startDate, value.Date); }
        public DateTime? EndDate { get => m_endDate; set => Set(ref m_endDate, value?.Date); }
        public string Notes { get => m_notes; set => Set(ref m_notes, value); }
        public int? ApartmentId { get => m_apartmentId; set => Set(ref m_apartmentId, value); }
        public int? InvoiceId { get => m_invoiceId; set => Set(ref m_invoiceId, value); }
        public int? ParentStepId { get => m_parentStepId; set => Set(ref m_parentStepId, value); }
        public bool IsLocked { get => m_isLocked; set => Set(ref m_isLocked, value); }
        public int? DifferentInvoiceRecipientId { get => m_differentInvoiceRecipientId; set => Set(ref m_differentInvoiceRecipientId, value); }
        public string Organisation { get => m_organisation; set => Set(ref m_organisation, value); }
        public string FromLocation { get => m_from; set => Set(ref m_from, value); }

        /// <summary>
        /// Not a column; another name for FromLocation.
        /// </summary>
        [NotStored]
        public string From { get => FromLocation; set => FromLocation = value; }
        public string Destination { get => m_destination; set => Set(ref m_destination, value); }

        public ts_DataTravel Travel
        {
            // Loaded once by TravelId and cached; a later change to TravelId alone does not reload
            // it.
            get { return m_travel ?? (m_travel = Load<ts_DataTravel>(null, "travelid = @p0", TravelId).FirstOrDefault()); }
            set
            {
                m_travel = value;
                // Setting null sets TravelId to 0.
                TravelId = value?.TravelId ?? 0;
            }
        }

        public ts_DataTravelStepType StepType
        {
            // Queried again on every get; Category and ToString each pay for a lookup.
            get { return StepTypeId.HasValue ? Load<ts_DataTravelStepType>(null, "steptypeid = @p0", StepTypeId.Value).FirstOrDefault() : null; }
            set { StepTypeId = value?.StepTypeId; }
        }

        public ts_DataLocation Apartment
        {
            get { return ApartmentId.HasValue ? Load<ts_DataLocation>(null, "locationid = @p0", ApartmentId.Value).FirstOrDefault() : null; }
            set { ApartmentId = value?.LocationId; }
        }

        public ts_DataPerson DifferentInvoiceRecipient
        {
            get { return DifferentInvoiceRecipientId.HasValue ? Load<ts_DataPerson>(null, "personid = @p0", DifferentInvoiceRecipientId.Value).FirstOrDefault() : null; }
            set { DifferentInvoiceRecipientId = value?.PersonId; }
        }

        /// <summary>
        /// The days of the step; without an end date it is the start day alone.
        /// </summary>
        public DatePeriod Period => new DatePeriod(StartDate, EndDate ?? StartDate);

        public string DisplayPeriod => Period.ToString();

        public new bool Save()
        {
            if (m_travel != null)
            {
                // Picks up an id the travel got when it was saved after this step was linked to
                // it.
                TravelId = m_travel.TravelId;
            }
            return base.Save();
        }

        public new bool Delete()
        {
            // A step never saved (id 0) has no row, so there is nothing to delete and the call
            // still reports success.
            if (TravelStepId != 0)
            {
                base.Delete();
            }
            return true;
        }

        private void Set<T>(ref T field, T value, [CallerMemberName] string propertyName = null)
        {
            // An equal value leaves the field as it is and raises no event.
            if (Equals(field, value))
            {
                return;
            }
            field = value;
            // The CallerMemberName attribute gives the calling property's name, so StartDate's
            // setter reports "StartDate".
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        public event PropertyChangedEventHandler PropertyChanged;

        #region IAppointment

        /// <summary>
        /// The step has no timestamps of its own, so both the created and the changed times are its
        /// start day.
        /// </summary>
        public DateTime CreatedOn => StartDate;

        public DateTime LastChangedOn => StartDate;

        public int Id => TravelStepId;

        /// <summary>
        /// The start of the first day.
        /// </summary>
        [NotStored]
        public DateTime Start
        {
            get => StartDate;
            set => StartDate = value.Date;
        }

        /// <summary>
        /// The end of the last day; a value at midnight closes the day before.
        /// </summary>
        [NotStored]
        public DateTime End
        {
            // The last tick of the last day: a step on days 3–5 ends at day 5, 23:59:59.9999999.
            get => (EndDate ?? StartDate).AddDays(1).AddTicks(-1);
            // An end at midnight is read as exclusive, so day 6 at 00:00 stores day 5, while day 6
            // at 10:00 stores day 6; the getter's value set back keeps the same day.
            set => EndDate = value.TimeOfDay == TimeSpan.Zero ? value.Date.AddDays(-1) : value.Date;
        }

        Zeitraum IAppointment.Period => new Zeitraum(Start, End);

        public string AppointmentSubject => Travel?.Person?.KeyName;

        public string Description => Notes;

        public string Category => StepType?.Name;

        public eAppStatus AppStatus => BookingStatus == TravelBookingStatus.Booked ? eAppStatus.Busy : eAppStatus.Tentative;

        public string Location => Apartment?.Name;

        /// <summary>
        /// Unsaved steps all have id 0 and so share one key.
        /// </summary>
        public string Key => "TravelStep" + TravelStepId;

        public BackAndForeColor Colors => new BackAndForeColor(Color.Empty, Color.Empty);

        public bool Highlight => false;

        public bool AllDay => true;

        public Image AppointmentImage => null;

        [NotStored]
        public int ResourceId
        {
            // -1 stands for a step without an apartment.
            get => ApartmentId ?? -1;
            set => ApartmentId = value;
        }

        #endregion

        public string ToString(string format, IFormatProvider formatProvider) => ToString();

        /// <summary>
        /// Unsaved steps (id 0) are equal only to themselves; saved steps compare by id, in line
        /// with the hash.
        /// </summary>
        public override bool Equals(object obj) => ReferenceEquals(this, obj) || obj is ts_DataTravelStep other && TravelStepId != 0 && other.TravelStepId == TravelStepId;

        public override int GetHashCode() => TravelStepId;

        /// <summary>
        /// The type name and the period, joined by a space.
        /// </summary>
        public override string ToString() => (StepType?.Name).Add(DisplayPeriod, " ");
    }
}
