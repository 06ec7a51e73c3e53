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
    /// A column of a report: a time account with its formula settings.
    /// </summary>
    public class ts_DataRapportColumn
    {
        public ts_DataTimeAccount TimeAccount { get; set; }

        public object FormulaSettingsObject { get; set; }
    }
}
