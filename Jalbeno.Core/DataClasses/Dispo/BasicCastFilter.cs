using System;
using System.Collections.Generic;
using System.Linq;

namespace Jalbeno.DataClasses.Dispo
{
    public class BasicCastFilter
    {
        public IEnumerable<ts_DataRole> Roles { get; set; }

        public ts_DataSeason Season { get; set; }

        public BasicCastSelection BasicCasts { get; set; }
    }
}
