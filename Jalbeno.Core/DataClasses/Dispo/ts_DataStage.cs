/*
 * A stage row with an id, a name and a short name, and no further logic.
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
namespace Jalbeno.DataClasses.Dispo
{
    /// <summary>
    /// A stage (venue) of activities.
    /// </summary>
    [Table("ts_stage", "stageid")]
    public class ts_DataStage : ts_DataObject
    {
        /// <summary>
        /// The key property that matches the stageid column named in the Table attribute.
        /// </summary>
        public int StageId { get; set; }

        public string Name { get; set; }

        public string ShortName { get; set; }
    }
}
