/*
 * Pairs common document data with the single travel step a document concerns.
 */
using Jalbeno.DataClasses;

namespace Jalbeno.Core.FieldConverter
{
    public class TravelStepDocumentData
    {
        public CommonDocumentData CommonDocumentData { get; set; }
        public ts_DataTravelStep SelectedTravelStep { get; set; }
    }
}
