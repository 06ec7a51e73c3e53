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
    /// A part of a production.
    /// </summary>
    public class ts_DataProductionPart
    {
        public ts_DataProductionPart(ts_DataProduction childProduction)
        {
            ChildProduction = childProduction;
        }

        public ts_DataProduction ChildProduction { get; }
    }
}
