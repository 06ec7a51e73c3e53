using Jalbeno.DataClasses.Plan;

namespace Jalbeno.Dispo.Forms
{
    /// <summary>
    /// A page of the settings dialog of a plan or export profile, shown in the order of Sort.
    /// </summary>
    public interface IPlanSettingsPage
    {
        ts_DataPlanLayout Plan { get; set; }

        string Caption { get; }

        int Sort { get; }

        string NameIdentifier { get; }

        /// <summary>
        /// Writes the page's values to the plan; false keeps the dialog open.
        /// </summary>
        bool EndPageEdit();
    }
}
