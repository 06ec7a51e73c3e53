namespace Jalbeno.Budget.PerformanceBudgetRapport
{
    /// <summary>
    /// Which fees a fee column shows: those of cast roles, the estimates for roles no one is cast for, or both.
    /// </summary>
    public enum FeeOutput
    {
        All,
        CastRoles,
        NonCastRoles
    }
}
