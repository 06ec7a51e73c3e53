using System;
using System.Collections.Generic;
using System.Linq;
using Jalbeno.DataClasses.Global;
using Jalbeno.DataClasses.Personal;
using Jalbeno.DataClasses.Security;
using Jalbeno.Framework.Tools;

namespace Jalbeno.DataClasses.Dispo
{
    public class BasicCastFilter
    {
        public ts_DataProduction Production { get; set; }
        public IEnumerable<ts_DataProduction> Productions { get; set; }
        public ts_DataSeason Season { get; set; }
        public ts_DataPerson Person { get; set; }
        public IEnumerable<ts_DataPerson> Persons { get; set; }
        public IEnumerable<ts_DataOwnerGroup> OwnerGroups { get; set; }
        public IEnumerable<ts_DataRole> Roles { get; set; }
        public BasicCastSelection BasicCasts { get; set; }
        public ts_DataOwnerGroup OwnerGroup { get; set; }

        /// <summary>
        /// Only basic casts of no season or of a season overlapping the period.
        /// </summary>
        public DatePeriod? Period { get; set; }

        /// <summary>
        /// Only positions up to this one; 0: all.
        /// </summary>
        public int UpToUnderstudyPosition { get; set; }
    }
}
