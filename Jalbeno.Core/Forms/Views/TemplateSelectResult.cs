using Jalbeno.DataClasses;
using Jalbeno.DataClasses.Plan;

namespace Jalbeno.Core.Forms.Views
{
    /// <summary>
    /// A message to show the user.
    /// </summary>
    public struct TemplateSelectMessage
    {
        public string Description { get; set; }
    }

    /// <summary>
    /// The template chosen; without one, whether the user cancelled or why there was none.
    /// </summary>
    public class TemplateSelectResult
    {
        public ts_DataTemplate Template { get; set; }

        public bool CanceledByUser { get; set; }

        public TemplateSelectMessage? Message { get; set; }
    }
}
