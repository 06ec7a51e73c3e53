/*
 * A plain list of activity details with no members of its own.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Jalbeno.DataClasses.Dispo
{
    public class ts_DataActivityDetails_C : List<ts_DataActivityDetails>
    {
    }
}
