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

        /// <summary>
        /// Productions with an activity in the period; not set: the season's.
        /// </summary>
        public Jalbeno.Framework.Tools.Zeitraum? Period { get; set; }

        /// <summary>
        /// Productions in which one of the persons is cast; null: all.
        /// </summary>
        public IEnumerable<Personal.ts_DataPerson> CastedPersons { get; set; }
    }
}
