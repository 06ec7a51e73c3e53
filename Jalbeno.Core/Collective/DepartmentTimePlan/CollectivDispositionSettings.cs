/*
 * Holds the display options of the department time plan: which cast details a cell shows, how an
 * ensemble's casts appear, and whether all casts and activities without collective appear.
 */
namespace Jalbeno.Collective.DepartmentTimePlan
{
    /// <summary>
    /// What the department time plan shows in its cells.
    /// </summary>
    public class CollectivDispositionSettings
    {
        public bool DisplayBonus { get; set; }
        public bool DisplayReplacements { get; set; }
        public bool DisplayCastNotes { get; set; }
        public bool DisplayRoleNotes { get; set; }
        public bool DisplayCastStatus { get; set; }
        /// <summary>
        /// CastTextFunction reads this: RolesPerCast shows the role or "X", CastsWithRoles shows
        /// "X" plus the role, any other style shows "X".
        /// </summary>
        public EnsembleCastDisplayStyle EnsembleCastDisplayStyle { get; set; }
        public bool ShowAllCasts { get; set; }
        public bool ShowActivitiesWithoutCollective { get; set; }
    }
}
