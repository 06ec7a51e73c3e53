using System;
using System.Collections.Generic;
using System.Linq;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.DataClasses.Personal;
using Jalbeno.DataClasses.Security;

namespace Jalbeno.Dispo.Cast
{
    /// <summary>
    /// A fee that reports can select by role, cost type and owner group.
    /// </summary>
    public interface IFeeSelector
    {
        ts_DataRole Role { get; }

        MaturityCostType CostType { get; }

        ts_DataOwnerGroup OwnerGroup { get; }

        double GetValue(FeeValuePart part);
    }
}
