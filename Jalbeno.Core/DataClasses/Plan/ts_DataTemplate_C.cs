using System.Collections.Generic;

namespace Jalbeno.DataClasses.Plan
{
    public class ts_DataTemplate_C : List<ts_DataTemplate>
    {
        public ts_DataTemplate_C()
        {
            AddRange(ts_DataObject.Load<ts_DataTemplate>(null));
        }
    }
}
