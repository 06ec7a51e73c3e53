using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Jalbeno.DataClasses.Perso
{
    /// <summary>
    /// A bonus for the span from the first start to the last end of work of a day.
    /// </summary>
    [XmlRoot]
    public class TimeBetweenStartEndOfworkSettings : TimeAccountTarifSettings
    {
        public int MinimumMinutes { get; set; }
    }
}
