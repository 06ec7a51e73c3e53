using System;
using System.Collections.Generic;
using System.Linq;

namespace Jalbeno.DataClasses.Dispo
{
    public class RoleFilter
    {
        public IEnumerable<ts_DataProduction> Productions { get; set; }

        public ts_Module Modul { get; set; }

        /// <summary>
        /// Only roles of these types; null for all.
        /// </summary>
        public IEnumerable<ts_DataRoleType> RoleType { get; set; }
    }
}
