using System.Collections.Generic;
using System.Drawing;
using Jalbeno.Core.Forms.CalendarView;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.DataClasses.Plan;
using Jalbeno.Framework;
using Jalbeno.Framework.Annotations;

namespace Jalbeno.Travel.Forms.Accommodation {
    /// <summary>
    /// Definition eines Kalender-Controllers für die Ansicht zum Verwalten von Unterkünften
    /// </summary>
    public interface IAccommodationManagementCalendarViewController : ICalendarViewController {
        /// <summary>
        /// Lädt die Daten für einen Zeitraum
        /// </summary>
        /// <param name="season">Die Saison, für die die Daten geladen werden sollen</param>
        /// <param name="appointments">Die anzuzeigenden Termine</param>
        /// <param name="holidays">Die anzuzeigenden Feiertage</param>
        /// <param name="resources">Die anzuzeigenden Ressourcen</param>
        void LoadData(ts_DataSeason season, IList<IAppointment> appointments, IList<ts_DataHoliday> holidays, IList<IAppointmentResource> resources);

        /// <summary>
        /// Zeigt die Reisedetails an.
        /// </summary>
        /// <param name="appointment">Die zugehörige Reise zur Anzeige.</param>
        /// <returns>Ergebnis des Anzeigeversuchs; <see langword="true"/>: erfolgreich angezeigt, <see langword="false"/>: noch nicht angezeigt</returns>
        bool ShowTravelDetails(AccommodationCalendarViewAppointment appointment);
        /// <summary>
        /// Neue Unterkunft einbuchen.
        /// </summary>
        /// <returns>True, wenn Vorgang erfolgreich war</returns>
        bool AddRentAccommodation();
        /// <summary>
        /// Zeigt die Reiseteilnehmerzuordnung an.
        /// </summary>
        /// <param name="appointment">Der Termin, dessen Reiseteil zum Anzeigen benutzt werden soll.</param>
        /// <returns>Ergebnis des Anzeigeversuchs; <see langword="true"/>: erfolgreich angezeigt, <see langword="false"/>: noch nicht angezeigt</returns>
        bool ShowTravelStepDetails(AccommodationCalendarViewAppointment appointment);

        /// <summary>
        /// Ermittelt den anzuzeigenden Text für den übergebenen Termin. 
        /// </summary>
        /// <param name="acvApp">Der anzuzeigende Termin</param>
        /// <returns>Der anzuzeigender Text.</returns>
        [NotNull]
        string GetProductionText(AccommodationCalendarViewAppointment acvApp);

        /// <summary>
        /// Ermittelt die Hintergrundfarbe des Termins
        /// </summary>
        /// <param name="acvApp">Der Termin</param>
        /// <returns>Die Hintergrundfarbe des Termins</returns>
        Color? GetBackColor(AccommodationCalendarViewAppointment acvApp);
    }
}
