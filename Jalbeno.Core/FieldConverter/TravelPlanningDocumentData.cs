/*
 * Bundles what a travel planning document is filled from: common document data, the person, the
 * contract and the chosen travel steps.
 */
using System.Collections.Generic;
using Jalbeno.DataClasses;
using Jalbeno.DataClasses.Personal;

namespace Jalbeno.Core.FieldConverter
{
    public class TravelPlanningDocumentData
    {
        public CommonDocumentData CommonDocumentData { get; set; }
        public ts_DataPerson Person { get; set; }
        public ts_DataContract Contract { get; set; }
        public IList<ts_DataTravelStep> SelectedTravelSteps { get; set; }
    }
}
