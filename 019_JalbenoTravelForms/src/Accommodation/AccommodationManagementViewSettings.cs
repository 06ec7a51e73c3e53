using System.Collections.Generic;
using System.Xml.Serialization;

namespace Jalbeno.Travel.Forms.Accommodation {
    /// <summary>
    /// Einstellungen für die Unterkunftsverwaltungssicht
    /// </summary>
    [XmlRoot()]
    public class AccommodationManagementViewSettings {
        /// <summary>
        /// Anzahl der angezeigten Unterkünfte pro Kalenderseite
        /// </summary>
        public int ResourcesPerPage { get; set; }

        /// <summary>
        /// Höhe der Ressourcenkontrolle. Breite der Spalte der Hierarchiansicht
        /// </summary>
        public int ResourcesSplitterPosition { get; set; }

        /// <summary>
        /// Liste der Namen der ausgeklappten Knoten in der Hierarchieliste
        /// </summary>
        public List<string> AccommodationsNodeNames { get; set; }
    }
}
