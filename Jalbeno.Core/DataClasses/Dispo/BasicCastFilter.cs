using System.Collections.Generic;
using Jalbeno.DataClasses.Personal;
using Jalbeno.DataClasses.Security;
using Jalbeno.Framework.Tools;

namespace Jalbeno.DataClasses.Dispo
{
    /// <summary>
    /// Which standard casts to load: of these productions and persons, up to an understudy position.
    /// </summary>
    public class BasicCastFilter
    {
        public IEnumerable<ts_DataProduction> Productions { get; set; }
        public DatePeriod Period { get; set; }
        public ts_DataOwnerGroup OwnerGroup { get; set; }
        public IEnumerable<ts_DataPerson> Persons { get; set; }
        public int UpToUnderstudyPosition { get; set; }
    }
}
