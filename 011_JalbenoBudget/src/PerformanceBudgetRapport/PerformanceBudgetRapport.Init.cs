using Jalbeno.Dispo.Cast;

namespace Jalbeno.Budget.PerformanceBudgetRapport
{
    public partial class PerformanceBudgetRapport
    {
        /// <summary>
        /// A fee of the production team's roles is a creation fee, as their uncast fees go to the creation costs row.
        /// </summary>
        private static bool IsCreationFee(FeeProductionItems fee)
        {
            return fee.Role?.IsProductionTeam == true;
        }
    }
}
