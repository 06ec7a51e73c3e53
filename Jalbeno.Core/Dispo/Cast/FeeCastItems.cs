using System;
using System.Collections.Generic;
using System.Linq;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.DataClasses.Personal;
using Jalbeno.DataClasses.Security;

namespace Jalbeno.Dispo.Cast
{
    /// <summary>
    /// The fee of a cast person for a role.
    /// </summary>
    public class FeeCastItems : IFeeSelector
    {
        public ts_DataRole Role { get; set; }

        public MaturityCostType CostType { get; set; }

        public ts_DataOwnerGroup OwnerGroup { get; set; }

        public FeeParts Values { get; } = new FeeParts();

        public double GetValue(FeeValuePart part) => Values.GetValue(part);
    }
}
