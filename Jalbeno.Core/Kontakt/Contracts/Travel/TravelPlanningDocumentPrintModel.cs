/*
 * Carries the inputs for printing a travel planning document: the file format, the person, the
 * contract and the chosen travel steps. These are plain settable properties with no logic.
 */
using System.Collections.Generic;
using Jalbeno.DataClasses;
using Jalbeno.DataClasses.Personal;
using Jalbeno.Framework.Tools;

namespace Jalbeno.Kontakt.Contracts.Travel
{
    /// <summary>
    /// What the travel planning document is printed for.
    /// </summary>
    public class TravelPlanningDocumentPrintModel
    {
        public ts_FileTools.FileFormat FileFormat { get; set; }
        public ts_DataPerson Person { get; set; }
        public ts_DataContract Contract { get; set; }
        public IList<ts_DataTravelStep> SelectedTravelSteps { get; set; }
    }
}
