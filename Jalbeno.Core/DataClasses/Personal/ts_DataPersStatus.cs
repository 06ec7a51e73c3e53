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
    /// An absence of a person (illness, leave) for a period.
    /// </summary>
    [Table("ts_persstatus", "persstatusid")]
    public class ts_DataPersStatus : ts_DataObject
    {
        public int PersStatusId { get; set; }

        public int PersonId { get; set; }

        public DateTime StartDate { get; set; }

        public DateTime EndDate { get; set; }

        public int? ShiftTypeId { get; set; }

        public bool IsCanceled { get; set; }

        public ts_DataPerson Person => DataObjectCache.Get<ts_DataPerson>(PersonId);

        public ts_DataAZTypen ShiftType => ShiftTypeId.HasValue ? DataObjectCache.Get<ts_DataAZTypen>(ShiftTypeId.Value) : null;
    }
}
