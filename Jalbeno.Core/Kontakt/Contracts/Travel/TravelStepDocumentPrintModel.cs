using Jalbeno.DataClasses;
using Jalbeno.Framework.Tools;

namespace Jalbeno.Kontakt.Contracts.Travel
{
    /// <summary>
    /// What the travel step document is printed for.
    /// </summary>
    public class TravelStepDocumentPrintModel
    {
        public ts_FileTools.FileFormat FileFormat { get; set; }
        public ts_DataTravelStep SelectedTravelStep { get; set; }
    }
}
