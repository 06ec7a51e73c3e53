using Jalbeno.DataClasses.Plan;

namespace Jalbeno.Core.Forms.Views
{
    /// <summary>
    /// The chosen template; null when none is stored or the user cancelled.
    /// </summary>
    public class TemplateSelectResult
    {
        public ts_DataTemplate Template { get; set; }
    }
}
