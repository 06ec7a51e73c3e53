/*
 * Lists the absence reasons, taken from DataObjectCache rather than loaded directly through a
 * connection.
 */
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
namespace Jalbeno.DataClasses.Personal
{
    /// <summary>
    /// The reasons of absence.
    /// </summary>
    public class ts_DataStatusTyp_C : List<ts_DataStatusTyp>
    {
        public ts_DataStatusTyp_C()
        {
            // AddRange enumerates the cache once, so items the cache gains later do not appear in
            // an existing instance.
            AddRange(DataObjectCache.All<ts_DataStatusTyp>());
        }
    }
}
