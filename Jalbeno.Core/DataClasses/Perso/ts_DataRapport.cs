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
namespace Jalbeno.DataClasses.Perso
{
    /// <summary>
    /// The report (Rapport) of a contract type: its columns by time account.
    /// </summary>
    public class ts_DataRapport
    {
        public IList<ts_DataRapportColumn> RapportColumns { get; } = new List<ts_DataRapportColumn>();
    }
}
