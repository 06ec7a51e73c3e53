using System;
using System.Collections.Generic;
using System.Linq;

namespace Jalbeno.DataClasses.Dispo
{
    /// <summary>
    /// A subscription series that an activity belongs to.
    /// </summary>
    public class ts_DataActivitySubscription
    {
        public ts_DataSubscription Subscription { get; set; }
    }
}
