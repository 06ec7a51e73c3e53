using System;
using System.Collections.Generic;
using System.Linq;
using Jalbeno.DataClasses.Global;
using Jalbeno.DataClasses.Personal;
using Jalbeno.DataClasses.Security;
using Jalbeno.Framework.Tools;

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

        public string PrintName => Name;

        public string ShortPrintName => string.IsNullOrEmpty(ShortName) ? Name : ShortName;

        public bool IsPerformance => BaseCategory.HasFlag(ts_DataActivityType_C.ts_BaseCategorys.Performance);

        public override bool Equals(object obj) => obj is ts_DataActivityType other && other.ActivityTypeId == ActivityTypeId;

        public override int GetHashCode() => ActivityTypeId;

        public override string ToString() => Name;
    }
}
