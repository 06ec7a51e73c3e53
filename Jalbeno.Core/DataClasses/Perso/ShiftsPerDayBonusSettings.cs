using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Jalbeno.DataClasses.Perso
{
    /// <summary>
    /// A bonus for days with at least the given number of shifts.
    /// </summary>
    [XmlRoot]
    public class ShiftsPerDayBonusSettings : TimeAccountTarifSettings
    {
        public int MinimumShifts { get; set; } = 2;

        public double BonusPerDay { get; set; } = 1;
    }
}
