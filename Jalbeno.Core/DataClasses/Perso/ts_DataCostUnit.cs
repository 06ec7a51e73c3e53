using System;
using System.Collections.Generic;
using System.Linq;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.DataClasses.Global;
using Jalbeno.DataClasses.Perso;
using Jalbeno.DataClasses.Personal;
using Jalbeno.Framework;
using Jalbeno.Framework.Extensions;
using Jalbeno.Framework.Tools;
namespace Jalbeno.DataClasses.Perso
{
    /// <summary>
    /// A cost unit that working time is booked to.
    /// </summary>
    [Table("ts_costunit", "costunitid")]
    public class ts_DataCostUnit : ts_DataObject
    {
        public int CostUnitId { get; set; }

        public string Description { get; set; }
    }
}
