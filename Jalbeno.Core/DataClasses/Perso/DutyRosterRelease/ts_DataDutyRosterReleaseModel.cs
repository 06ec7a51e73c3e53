/*
 * Holds a release model's id and name, stored in the table named by its Table attribute; it shows
 * as its name.
 */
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
namespace Jalbeno.DataClasses.Perso.DutyRosterRelease
{
    /// <summary>
    /// A release model: the workflows by which a department's roster periods change status.
    /// </summary>
    [Table("ts_dutyrosterreleasemodel", "releasemodelid")]
    public class ts_DataDutyRosterReleaseModel : ts_DataObject
    {
        /// <summary>
        /// Workflows of the model are loaded by this value in their releasemodelid column.
        /// </summary>
        public int ReleaseModelId { get; set; }

        public string Name { get; set; }

        /// <summary>
        /// Null while Name is unset.
        /// </summary>
        public override string ToString() => Name;
    }
}
