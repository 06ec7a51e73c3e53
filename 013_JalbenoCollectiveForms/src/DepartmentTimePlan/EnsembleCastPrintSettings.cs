namespace Jalbeno.Collective.Forms.DepartmentTimePlan
{
    /// <summary>
    /// How the department time plan is printed; kept as a user setting.
    /// </summary>
    public class EnsembleCastPrintSettings
    {
        public bool PrintCanceledActivities { get; set; }
    }
}
