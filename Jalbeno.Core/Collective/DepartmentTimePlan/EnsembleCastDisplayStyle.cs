namespace Jalbeno.Collective.DepartmentTimePlan
{
    /// <summary>
    /// How the cast of the collective is shown.
    /// </summary>
    public enum EnsembleCastDisplayStyle
    {
        Normal,
        VisibleGroupsInit,
        CastsOnly,
        CastsWithRoles,
        RolesPerCast
    }
}
