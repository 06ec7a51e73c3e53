/*
 * Holds one fee and salary setting: the maturity cost type.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Jalbeno.DataClasses.Personal;

namespace Jalbeno.DataClasses.TimeAccountSettings
{
    public class FeeAndSalarySettings
    {
        public MaturityCostType MaturityCostType { get; set; }
    }
}
