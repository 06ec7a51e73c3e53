using System;
using System.Collections.Generic;
using System.Linq;

namespace Jalbeno.DataClasses.Dispo
{
    /// <summary>
    /// A subscription series: its code, its places and their average price.
    /// </summary>
    [Table("ts_subscription", "subscriptionid")]
    public class ts_DataSubscription : ts_DataObject
    {
        public int SubscriptionId { get; set; }
        public string Code { get; set; }
        public int Places { get; set; }
        public double AvaragePrice { get; set; }
    }
}
