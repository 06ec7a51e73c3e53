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
    public class ts_DataPersStatus : ts_DataObject
    {
        public int PersStatusId { get; set; }
        public int PersonId { get; set; }
        public string Status { get; set; }
        public DateTime StartDate { get; set; }
        public DateTime EndDate { get; set; }

        /// <summary>
        /// Saves the entry; false with the database's message when that fails.
        /// </summary>
        public bool Save(out string errMessage)
        {
            try
            {
                Save();
                errMessage = null;
                return true;
            }
            catch (Exception e)
            {
                errMessage = e.Message;
                return false;
            }
        }

        public int? ShiftTypeId { get; set; }

        public bool IsCanceled { get; set; }

        public ts_DataPerson Person => DataObjectCache.Get<ts_DataPerson>(PersonId);

        public ts_DataAZTypen ShiftType => ShiftTypeId.HasValue ? DataObjectCache.Get<ts_DataAZTypen>(ShiftTypeId.Value) : null;
    }
}
