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
    /// Selects the basic cast of a production in a season.
    /// </summary>
    public class BasicCastFilter
    {
        public ts_DataProduction Production { get; set; }

        public ts_DataSeason Season { get; set; }
    }
}
