using Jalbeno.DataClasses;
using Jalbeno.DataClasses.Plan;

namespace Jalbeno.Core.Documents
{
    /// <summary>
    /// The template found for a report; ReturnValue is null when there is none.
    /// </summary>
    public class TemplateResult
    {
        public ts_DataTemplate ReturnValue { get; set; }
    }
}
