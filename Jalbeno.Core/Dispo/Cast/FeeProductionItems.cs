using System;
using System.Collections.Generic;
using System.Linq;
using Jalbeno.DataClasses;
using Jalbeno.DataClasses.Budget;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.DataClasses.Perso;
using Jalbeno.DataClasses.Personal;
using Jalbeno.DataClasses.Security;
using Jalbeno.Framework.Tools;

namespace Jalbeno.Dispo.Cast
{
    /// <summary>
    /// A fee not tied to an activity: a flat fee for a production or a monthly salary.
    /// </summary>
    public class FeeProductionItems : ContractFeeItem
    {
        public FeeProductionItems(ts_DataContract contract, ts_DataRole role, Zeitraum period, double fee, ts_DataTimeAccount account)
            : base(contract, role, period, fee, account)
        {
        }

        public ts_DataProduction Production => Role?.Production;
    }
}
