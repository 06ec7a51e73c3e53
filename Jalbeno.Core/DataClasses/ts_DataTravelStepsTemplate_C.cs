/*
 * Loads all travel steps templates over the default connection as soon as it is constructed.
 */
using System.Collections.Generic;

namespace Jalbeno.DataClasses
{
    public class ts_DataTravelStepsTemplate_C : List<ts_DataTravelStepsTemplate>
    {
        public ts_DataTravelStepsTemplate_C()
        {
            AddRange(ts_DataObject.Load<ts_DataTravelStepsTemplate>(null));
        }
    }
}
