/*
 * Classifies amounts as Ausgaben, Einnahmen, or Cost3 production costs.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Jalbeno.DataClasses.Dispo
{
    public enum CostIncome
    {
        Ausgaben,
        Einnahmen,
        // production (creation) costs
        Cost3
    }
}
