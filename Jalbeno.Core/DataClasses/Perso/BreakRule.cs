/*
 * A break rule written as two XML attributes: a working-minute threshold and a break length.
 */
using System.Xml.Serialization;

namespace Jalbeno.DataClasses.Perso
{
    public class BreakRule
    {
        [XmlAttribute]
        public int AfterWorkingMinutes { get; set; }

        [XmlAttribute]
        public int DurationMinutes { get; set; }
    }
}
