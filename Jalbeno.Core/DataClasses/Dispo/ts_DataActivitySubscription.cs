using System;
using System.Collections.Generic;
using System.Linq;

namespace Jalbeno.DataClasses.Dispo
{
    /// <summary>
    /// A subscription series that an activity belongs to.
    /// </summary>
    [Table("ts_activitysubscription", "activitysubscriptionid")]
    public class ts_DataActivitySubscription : ts_DataObject
    {
        public int ActivitySubscriptionId { get; set; }
        public int ActivityId { get; set; }
        public int SubscriptionId { get; set; }

        public ts_DataSubscription Subscription { get; set; }
    }
}
