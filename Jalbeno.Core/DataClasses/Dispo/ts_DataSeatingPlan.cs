/*
 * A plain seating plan with a name and its count of places.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Jalbeno.DataClasses.Dispo
{
    public class ts_DataSeatingPlan
    {
        public string Name { get; set; }
        public int Places { get; set; }
    }
}
