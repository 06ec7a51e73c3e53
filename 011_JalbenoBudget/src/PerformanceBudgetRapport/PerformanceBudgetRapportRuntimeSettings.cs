namespace Jalbeno.Budget.PerformanceBudgetRapport
{
    using System.Collections.Generic;
    using System.ComponentModel;
    using DataClasses.Budget;
    using DataClasses.Dispo;
    using DataClasses.Plan;

    /// <summary>
    /// Holds the settings chosen for one report run; the properties hidden with Browsable(false)
    /// are set in code, not in a property grid.
    /// </summary>
    public class PerformanceBudgetRapportRuntimeSettings
    {

        /// <summary>
        /// Der Plan (logische Refferenz)
        /// </summary>
        public ts_DataPerformanceBudgetPlan Plan { get; set; }

        /// <summary>
        /// Die Laufzeitsetting für die Budget Gruppierung
        /// </summary>
        public BudgetGroupBy? RuntimeBudgetGroupBy { get; set; }

        /// <summary>
        /// Der Zusatztext für die Überschrift
        /// </summary>
        [Browsable(false)]
        public string Header { get; set; }

        /// <summary>
        /// Aktuelle Filter
        /// </summary>
        [Browsable(false)]
        public ActivityFilter Filter { get; set; }


        /// <summary>
        /// Aktuelle Kostenstellen
        /// </summary>
        [Browsable(false)]
        public IList<ts_DataCostCenter> CostCenters { get; set; }

        /// <summary>
        /// Sollen Positions ohne Kostenstellen gezeigt werden?
        /// </summary>
        public bool PositionsWithoutCostCenters { get; set; }

    }
}
