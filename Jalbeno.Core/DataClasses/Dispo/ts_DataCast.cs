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
    /// A person cast for an activity, optionally under one of the person's contracts.
    /// </summary>
    [Table("ts_cast", "castid")]
    public class ts_DataCast : ts_DataObject
    {
        public int CastId { get; set; }

        public int ActivityId { get; set; }

        public int PersonId { get; set; }

        public int? ContractId { get; set; }

        public bool IsCanceled { get; set; }

        public string Description { get; set; }

        public ts_DataActivity Activity => DataObjectCache.Get<ts_DataActivity>(ActivityId);

        public ts_DataPerson Person => DataObjectCache.Get<ts_DataPerson>(PersonId);
    }
}
