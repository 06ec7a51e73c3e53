using System;
using System.Collections.Generic;
using System.Linq;

namespace Jalbeno.DataClasses.Dispo
{
    public class ProductionFilter
    {
        /// <summary>
        /// Productions with an activity in the season.
        /// </summary>
        public ts_DataSeason Season { get; set; }
    }
}
