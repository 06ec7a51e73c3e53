using System;
using System.Collections.Generic;
using System.Linq;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.DataClasses.Personal;
using Jalbeno.DataClasses.Security;

namespace Jalbeno.Dispo.Cast
{
    /// <summary>
    /// The estimated fee of a role that no one is cast for.
    /// </summary>
    public class NotCastedFeeItem : IFeeSelector
    {
        public ts_DataRole Role { get; set; }

        public MaturityCostType CostType { get; set; }

        public ts_DataOwnerGroup OwnerGroup { get; set; }

        public FeeParts Values { get; } = new FeeParts();

        public double GetValue(FeeValuePart part) => Values.GetValue(part);
    }
}
