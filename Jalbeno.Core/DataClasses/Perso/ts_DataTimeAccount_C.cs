using System;
using System.Collections.Generic;
using System.Linq;
using Jalbeno.DataClasses.Perso.DutyRosterRelease;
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
    /// The time accounts.
    /// </summary>
    public class ts_DataTimeAccount_C : List<ts_DataTimeAccount>
    {
        public ts_DataTimeAccount_C()
        {
            AddRange(DataObjectCache.All<ts_DataTimeAccount>());
        }

        /// <summary>
        /// The time account of the free day, if one is marked.
        /// </summary>
        public static ts_DataTimeAccount GetFreeDay() => DataObjectCache.All<ts_DataTimeAccount>().FirstOrDefault(t => t.IsFreeDay);

        /// <summary>
        /// The account that counts the module's casts as shifts. Cast shift formulas belong to another part of the
        /// program, so no account is one here.
        /// </summary>
        public static ts_DataTimeAccount GetCastShift(ts_Module modul) => null;
    }
}
