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
namespace Jalbeno.DataClasses.Dispo
{
    /// <summary>
    /// A group of work areas that duties are planned for.
    /// </summary>
    [Table("ts_workareagroup", "workareagroupid")]
    public class ts_DataWorkAreaGroup : ts_DataObject
    {
        public int WorkAreaGroupId { get; set; }

        public string Name { get; set; }

        public string ShortName { get; set; }

        public string WorkAreaIds { get; set; }

        /// <summary>
        /// WorkAreaIds lists the ids of the group's work areas, e.g. "1,2".
        /// </summary>
        public IList<ts_DataWorkArea> WorkAreas => (WorkAreaIds ?? string.Empty).Split(',').Where(s => int.TryParse(s, out _))
                                                                                    .Select(s => DataObjectCache.Get<ts_DataWorkArea>(int.Parse(s))).Where(w => w != null).ToList();

        public override string ToString() => Name;
    }
}
