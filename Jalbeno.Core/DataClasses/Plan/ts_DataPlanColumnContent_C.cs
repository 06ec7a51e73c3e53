/*
 * Holds a plan column's contents and adds a shorthand that creates an entry from a path alone.
 */
using System.Collections.Generic;

namespace Jalbeno.DataClasses.Plan
{
    public class ts_DataPlanColumnContent_C : List<ts_DataPlanColumnContent>
    {
        public void Add(string contentPath)
        {
            Add(new ts_DataPlanColumnContent { ContentPath = contentPath });
        }
    }
}
