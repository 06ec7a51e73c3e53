using System;
using System.Collections.Generic;
using System.Linq;
using Jalbeno.DataClasses.Perso.DutyRosterRelease;
using Jalbeno.DataClasses.Security;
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
    /// A kind of duty roster, e.g. the working plan or the regular plan; the rank orders the debit plans.
    /// </summary>
    [Table("ts_rostertype", "rostertypeid")]
    public class ts_DataRosterType : ts_DataObject
    {
        public int RosterTypeId { get; set; }

        public string Name { get; set; }

        public int? DutyRosterEntryTypeRank { get; set; }

        public bool IsWorkingPlan { get; set; }

        public bool IsRegularPlan { get; set; }

        public override string ToString() => Name;
    }
}
