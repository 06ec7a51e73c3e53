using System;
using System.Collections.Generic;
using System.Linq;
using Jalbeno.DataClasses.Security;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.DataClasses.Global;
using Jalbeno.DataClasses.Perso;
using Jalbeno.DataClasses.Personal;
using Jalbeno.Framework;
using Jalbeno.Framework.Extensions;
using Jalbeno.Framework.Tools;
namespace Jalbeno.DataClasses.Perso
{
    /// <summary>
    /// Cost unit times.
    /// </summary>
    public class ts_DataCostUnitWorkingTime_C : List<ts_DataCostUnitWorkingTime>
    {
        /// <summary>
        /// The user's right on cost unit times: full for members of SecurityAdmin, else read only.
        /// </summary>
        public static SQLRight GetPermission()
        {
            return ts_evt.Security != null && ts_evt.Security.IsMemberInDatabaseRole("SecurityAdmin") ? SQLRight.Loeschen : SQLRight.Lesen;
        }
    }
}
