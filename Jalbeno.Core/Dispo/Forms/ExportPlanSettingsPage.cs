using Jalbeno.DataClasses.Plan;

namespace Jalbeno.Dispo.Forms
{
    /// <summary>
    /// Registered by the modules of TS_Contact.Forms; its own settings come with the part of the program that holds
    /// it, so it has nothing to write to the plan.
    /// </summary>
    public class ExportPlanSettingsPage : IPlanSettingsPage
    {
        public ts_DataPlanLayout Plan { get; set; }

        public string Caption => "Export";

        public int Sort => 250;

        public string NameIdentifier => "ExportPlanSettingsPage";

        public bool EndPageEdit() => true;
    }
}
