using System;
using System.Collections.Generic;
using System.Linq;

namespace Jalbeno.DataClasses.Dispo
{
    [Table("ts_activitytype", "activitytypeid")]
    public class ts_DataActivityType : ts_DataObject
    {
        public int ActivityTypeId { get; set; }
        public string Name { get; set; }
        public string ShortName { get; set; }
        public ts_DataActivityType_C.ts_BaseCategorys BaseCategory { get; set; }
        public bool IsInternal { get; set; }

        public string ShortPrintName => string.IsNullOrEmpty(ShortName) ? Name : ShortName;

        public bool IsPerformance => BaseCategory == ts_DataActivityType_C.ts_BaseCategorys.Vorstellung;

        public override bool Equals(object obj) => obj is ts_DataActivityType other && other.ActivityTypeId == ActivityTypeId;

        public override int GetHashCode() => ActivityTypeId;
    }
}
