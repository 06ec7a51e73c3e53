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
namespace Jalbeno.DataClasses.Dispo
{
    /// <summary>
    /// Selects the casts of persons in a period.
    /// </summary>
    public class CastFilter
    {
        public Zeitraum Period { get; set; }

        public IList<ts_DataPerson> Persons { get; set; }

        public bool PreloadActivities { get; set; }

        public bool WithCanceledCast { get; set; }

        public bool WithCanceledActivities { get; set; }
    }
}
