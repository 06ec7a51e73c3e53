/*
 * Converts objects to and from XML text with XmlSerializer; the caller names the type to read,
 * while writing uses the value's runtime type.
 */
using System;
using System.IO;
using System.Xml.Serialization;

namespace Jalbeno.Framework.Tools
{
    public static class ts_Serialization
    {
        /// <summary>
        /// The object read from XML, null for empty text.
        /// </summary>
        public static object DeserializeFromXmlString(Type type, string xml)
        {
            if (string.IsNullOrEmpty(xml))
            {
                return null;
            }
            using (var reader = new StringReader(xml))
            {
                return new XmlSerializer(type).Deserialize(reader);
            }
        }

        public static string SerializeToXmlString(object value)
        {
            using (var writer = new StringWriter())
            {
                // Uses the runtime type, so a derived object has to be read back with that derived
                // type; a null value throws here.
                new XmlSerializer(value.GetType()).Serialize(writer, value);
                return writer.ToString();
            }
        }
    }
}
