/*
 * Maps a row of ts_statustyp, keyed by statustypid, to an absence reason with its id and name;
 * ts_DataStatusTyp_C reads these through DataObjectCache.
 */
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
namespace Jalbeno.DataClasses.Personal
{
    /// <summary>
    /// A reason of absence.
    /// </summary>
    [Table("ts_statustyp", "statustypid")]
    public class ts_DataStatusTyp : ts_DataObject
    {
        public int StatusTypId { get; set; }

        public string Name { get; set; }
    }
}
