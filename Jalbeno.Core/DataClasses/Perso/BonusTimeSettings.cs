using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Jalbeno.DataClasses.Perso
{
    /// <summary>
    /// A bonus for the work inside a daily time window.
    /// </summary>
    [XmlRoot]
    public class BonusTimeSettings : TimeAccountTarifSettings
    {
        public int StartMinute { get; set; }

        public int EndMinute { get; set; } = 24 * 60;
    }
}
