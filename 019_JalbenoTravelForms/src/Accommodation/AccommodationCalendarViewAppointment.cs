/*
 * Presents a travel step as a calendar appointment. Reads pass through to the step, and Start, End
 * and ResourceId are written back into it. The constructor subscribes to the step's
 * PropertyChanged so that its notifications are raised again with this wrapper as sender. A bound
 * view therefore sees changes made through either object. Because ResourceId here is the step's
 * ApartmentId, ApartmentId notifications are renamed to ResourceId, and the step's own ResourceId
 * notifications are dropped.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using Jalbeno.DataClasses;
using Jalbeno.Framework;
using Jalbeno.Framework.Annotations;
using Jalbeno.Framework.Tools;

namespace Jalbeno.Travel.Forms.Accommodation
{
    public class AccommodationCalendarViewAppointment : IAppointment
    {
        [NotNull]
        private readonly ts_DataTravelStep m_travelStep;

        public AccommodationCalendarViewAppointment([NotNull] ts_DataTravelStep travelStep)
        {
            m_travelStep = travelStep;
            // From here on, every change the step announces reaches TravelStepOnPropertyChanged,
            // which decides what this wrapper raises.
            travelStep.PropertyChanged += TravelStepOnPropertyChanged;
        }

        private void TravelStepOnPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // The wrapper's ResourceId is derived from ApartmentId, not from the step's
            // ResourceId, so passing this name on would announce a change that did not happen
            // here.
            if (e.PropertyName == "ResourceId")
            {
                return;
            }

            if (e.PropertyName == "ApartmentId")
            {
                OnPropertyChanged(new PropertyChangedEventArgs("ResourceId"));
                return;
            }

            // Any other property name is passed on unchanged, but the sender becomes this wrapper.
            OnPropertyChanged(e);
        }

        [NotNull]
        public ts_DataTravelStep TravelStep
        {
            get { return m_travelStep; }
        }

        public string ToString(string format, IFormatProvider formatProvider)
        {
            return TravelStep.ToString(format, formatProvider);
        }

        public event PropertyChangedEventHandler PropertyChanged;

        #region IAppointment members

        public DateTime CreatedOn
        {
            get { return TravelStep.CreatedOn; }
        }

        public DateTime LastChangedOn
        {
            get { return TravelStep.LastChangedOn; }
        }

        public int Id
        {
            get { return TravelStep.Id; }
        }

        public DateTime Start
        {
            // The cast makes the read go through the step's IAppointment implementation of Period.
            // The setter instead writes the step's own Start property.
            get { return ((IAppointment)TravelStep).Period.Start; }
            set { TravelStep.Start = value; }
        }

        public DateTime End
        {
            get { return ((IAppointment)TravelStep).Period.End; }
            set { TravelStep.End = value; }
        }

        public Zeitraum Period
        {
            get { return ((IAppointment)TravelStep).Period; }
        }

        public string AppointmentSubject
        {
            get { return TravelStep.AppointmentSubject; }
        }

        public string Description
        {
            get { return TravelStep.Description; }
        }

        public string Category
        {
            get { return TravelStep.Category; }
        }

        public eAppStatus AppStatus
        {
            get { return TravelStep.AppStatus; }
        }

        public string Location
        {
            get { return TravelStep.Location; }
        }

        public string Key
        {
            get { return TravelStep.Key; }
        }

        public BackAndForeColor Colors
        {
            get { return TravelStep.Colors; }
        }

        public bool Highlight
        {
            get { return TravelStep.Highlight; }
        }

        public bool AllDay
        {
            get { return ((IAppointment)TravelStep).AllDay; }
        }

        public Image AppointmentImage
        {
            get { return TravelStep.AppointmentImage; }
        }

        public int ResourceId
        {
            // Steps without an apartment report -1. Setting writes ApartmentId. If the step
            // announces that change, the handler above raises it again as ResourceId.
            get { return TravelStep.ApartmentId ?? -1; }
            set { TravelStep.ApartmentId = value; }
        }

        #endregion

        #region Methods

        protected virtual void OnPropertyChanged(PropertyChangedEventArgs e)
        {
            // Copying the delegate to a local before the null check means a subscriber removed
            // between the check and the call cannot cause a null invocation.
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, e);
            }
        }

        #endregion
    }
}
