using System;
using System.Collections.Generic;
using System.Linq;

namespace Jalbeno.DataClasses.Personal
{
    public class ts_DataContractDateMaturity
    {
        /// <summary>
        /// The place of an account's fees in a contract's listing: by its maturity cost type, accounts without one last.
        /// </summary>
        public static int MaturityCostTypeOrderConverter(Perso.ts_DataTimeAccount account)
        {
            return account?.Settings is TimeAccountSettings.FeeAndSalarySettings settings ? (int)settings.MaturityCostType : int.MaxValue;
        }
    }
}
