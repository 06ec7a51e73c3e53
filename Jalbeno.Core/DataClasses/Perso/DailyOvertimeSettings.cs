using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Jalbeno.DataClasses.Perso
{
    /// <summary>
    /// Overtime from the given daily working minutes on.
    /// </summary>
    [XmlRoot]
    public class DailyOvertimeSettings : TimeAccountTarifSettings
    {
        public int ThresholdMinutes { get; set; } = 8 * 60;
    }
}
