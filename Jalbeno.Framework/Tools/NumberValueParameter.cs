using System.Globalization;
using System.Xml.Serialization;

namespace Jalbeno.Framework.Tools
{
    /// <summary>
    /// How a number is read and written: the culture by name (none: the current culture) and the format.
    /// </summary>
    public class NumberValueParameter
    {
        public string CultureName { get; set; }

        public string Format { get; set; }

        [XmlIgnore]
        public CultureInfo Culture => string.IsNullOrEmpty(CultureName) ? null : CultureInfo.GetCultureInfo(CultureName);
    }
}
