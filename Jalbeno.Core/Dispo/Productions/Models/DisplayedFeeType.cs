/*
 * Kinds of fee shown for a role's activities, as in RoleCastInfo.FeeType.
 */
namespace Jalbeno.Dispo.Productions.Models
{
    public enum DisplayedFeeType
    {
        FeePerformance,
        FeeProduction,
        ProductionStipend,
        ProductionSalary
    }
}
