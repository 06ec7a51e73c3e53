/*
 * Lists the kinds of fee payment. The members have no explicit numbers, so each takes its position
 * from 0: Performance is 0 and ProductionTravelCost is 19. Inserting a member shifts the values of
 * all later ones.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Jalbeno.DataClasses.Personal
{
    /// <summary>
    /// What a fee is paid for.
    /// </summary>
    public enum MaturityCostType
    {
        Performance,
        Rehearsal,
        Hour,
        Usage,
        Mixed,
        PauschaleEnsembleRehearsal,
        PauschaleSoloRehearsal,
        PauschaleSoloPerformance,
        Acter,
        Leading,
        Short,
        Long,
        Collective,
        Ensemble,
        EnsembleBonus,
        Compensation,
        ChargeExtensionLezDirect,
        ChargeExtensionLezIndirect,
        ProductionHonorary,
        ProductionTravelCost
    }
}
