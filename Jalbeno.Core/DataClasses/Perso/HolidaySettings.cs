using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Jalbeno.DataClasses.Perso
{
    /// <summary>
    /// A bonus for work on the given holidays.
    /// </summary>
    [XmlRoot]
    public class HolidaySettings : TimeAccountTarifSettings
    {
        public List<DateTime> Holidays { get; set; } = new List<DateTime>();
    }
}
