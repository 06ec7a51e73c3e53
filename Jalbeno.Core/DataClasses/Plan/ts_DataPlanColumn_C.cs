/*
 * A named list type for plan columns, with no members of its own.
 */
using System.Collections.Generic;

namespace Jalbeno.DataClasses.Plan
{
    public class ts_DataPlanColumn_C : List<ts_DataPlanColumn>
    {
    }
}
