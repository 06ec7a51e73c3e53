using System.Collections.Generic;

namespace Jalbeno.DataClasses.Plan
{
    /// <summary>
    /// The stored templates, all or those of one report.
    /// </summary>
    public class ts_DataTemplate_C : List<ts_DataTemplate>
    {
        public ts_DataTemplate_C()
            : base(ts_DataObject.Load<ts_DataTemplate>(null))
        {
        }

        public ts_DataTemplate_C(tsReportType report)
            : base(ts_DataObject.Load<ts_DataTemplate>(null, "report = @p0", (int)report))
        {
        }
    }
}
