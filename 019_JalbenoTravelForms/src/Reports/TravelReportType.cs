using System.ComponentModel;
using Jalbeno.Framework.Forms.Extensions;

namespace Jalbeno.Travel.Forms.Reports {
    /// <summary>
    /// Art des Berichts
    /// </summary>
    [TypeConverter(typeof(LocalizedEnumConverter))]
    public enum TravelReportType {
        /// <summary>
        /// Anreiselisten
        /// </summary>
        Production,
        /// <summary>
        /// Last-Minute-/Abreiseliste/Sonstige Listen etc.
        /// </summary>
        Season,
        /// <summary>
        /// Listen Einzelbuchungen
        /// </summary>
        Person
    }
}
