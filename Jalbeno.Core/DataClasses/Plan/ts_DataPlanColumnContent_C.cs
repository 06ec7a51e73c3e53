using System.Collections.Generic;

namespace Jalbeno.DataClasses.Plan
{
    public class ts_DataPlanColumnContent_C : List<ts_DataPlanColumnContent>
    {
    }
}
