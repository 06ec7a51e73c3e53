/*
 * Carries the criteria for selecting persons' absences: the period, the persons, the absence
 * reasons, and whether cancelled entries count. It holds no logic itself.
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
    /// Selects the absences of persons in a period.
    /// </summary>
    public class PersStatusFilter
    {
        public Zeitraum Period { get; set; }

        public IList<ts_DataPerson> Persons { get; set; }

        public bool PreloadPersons { get; set; }

        public bool WithCanceled { get; set; }

        public IList<ts_DataStatusTyp> PersAbsenceReasons { get; set; }
    }
}
