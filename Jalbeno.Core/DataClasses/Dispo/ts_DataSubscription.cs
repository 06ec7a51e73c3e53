using System;
using System.Collections.Generic;
using System.Linq;

namespace Jalbeno.DataClasses.Dispo
{
    public class ts_DataSubscription
    {
        public string Code { get; set; }
        public int Places { get; set; }
        public double AvaragePrice { get; set; }
    }
}
