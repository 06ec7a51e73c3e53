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
    /// A person of the basic cast of a production in a season.
    /// </summary>
    [Table("ts_basiccast", "basiccastid")]
    public class ts_DataBasicCast : ts_DataObject
    {
        public int BasicCastId { get; set; }

        public int ProductionId { get; set; }

        public int PersonId { get; set; }

        public int? SeasonId { get; set; }

        public ts_DataPerson Person => DataObjectCache.Get<ts_DataPerson>(PersonId);

        public ts_DataProduction Production => DataObjectCache.Get<ts_DataProduction>(ProductionId);
    }
}
