/*
 * Holds a status entry of a person for a date range, mapped to the persstatus table. Its type is
 * stored only as ShiftTypeId: StatusTyp reads and writes through it. The person and shift type are
 * looked up in DataObjectCache on each read.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.DataClasses.Global;
using Jalbeno.DataClasses.Perso;
using Jalbeno.Framework;
using Jalbeno.Framework.Extensions;
using Jalbeno.Framework.Tools;

namespace Jalbeno.DataClasses.Personal
{
    /// <summary>
    /// A status of a person for a period.
    /// </summary>
    [Table("persstatus", "persstatusid")]
    public class ts_DataPersStatus : ts_DataClass
    {
        public int PersStatusId { get; set; }
        public int PersonId { get; set; }
        public string Status { get; set; }
        public DateTime StartDate { get; set; }
        public DateTime EndDate { get; set; }

        /// <summary>
        /// The note on the status.
        /// </summary>
        public string Summary { get; set; }

        /// <summary>
        /// Both dates are non-nullable, so the period is always bounded on both sides.
        /// </summary>
        public Zeitraum Period => new Zeitraum(StartDate, EndDate);

        public string DisplayPeriod => Period.PrettyPrint(string.Empty);

        /// <summary>
        /// The status's type, the shift type of ShiftTypeId.
        /// </summary>
        public ts_DataAZTypen StatusTyp
        {
            get => ShiftType;
            // Setting null clears ShiftTypeId, after which ShiftType and StatusTyp return null.
            set => ShiftTypeId = value?.ShiftTypeId;
        }

        public int? ShiftTypeId { get; set; }

        public bool IsCanceled { get; set; }

        public ts_DataPerson Person => DataObjectCache.Get<ts_DataPerson>(PersonId);

        public ts_DataAZTypen ShiftType => ShiftTypeId.HasValue ? DataObjectCache.Get<ts_DataAZTypen>(ShiftTypeId.Value) : null;
    }
}
