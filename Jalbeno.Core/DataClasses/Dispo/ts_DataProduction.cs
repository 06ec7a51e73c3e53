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
    /// A production; its parts are productions of their own.
    /// </summary>
    [Table("ts_production", "productionid")]
    public class ts_DataProduction : ts_DataObject
    {
        public int ProductionId { get; set; }

        public string Name { get; set; }

        public string Code { get; set; }

        public int? ParentProductionId { get; set; }

        public IList<ts_DataProductionPart> ProductionParts => DataObjectCache.All<ts_DataProduction>().Where(p => p.ParentProductionId == ProductionId)
                                                                              .Select(p => new ts_DataProductionPart(p)).ToList();

        public override string ToString() => Name;
    }
}
