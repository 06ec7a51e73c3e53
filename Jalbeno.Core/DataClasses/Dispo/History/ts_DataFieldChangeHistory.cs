using System;
using System.Collections.Generic;
using System.Linq;

namespace Jalbeno.DataClasses.Dispo.History
{
    /// <summary>
    /// A change of a field: when and to which value.
    /// </summary>
    public class ts_DataFieldChangeHistory
    {
        public string FieldName { get; set; }
        public DateTime ChangeDate { get; set; }
        public string NewValue { get; set; }
    }
}
