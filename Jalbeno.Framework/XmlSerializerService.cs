/*
 * Implements ISerializerService with XmlSerializer, built from the generic type T rather than from
 * the value's runtime type.
 */
using System.IO;
using System.Xml.Serialization;
using Jalbeno.Framework.Interfaces;

namespace Jalbeno.Framework
{
    public class XmlSerializerService : ISerializerService
    {
        public string Serialize<T>(T value)
        {
            using (var writer = new StringWriter())
            {
                new XmlSerializer(typeof(T)).Serialize(writer, value);
                return writer.ToString();
            }
        }

        public T Deserialize<T>(string text)
        {
            if (string.IsNullOrEmpty(text))
            {
                // Null or empty text gives default(T): null for reference types, zero or empty for
                // value types, instead of an exception.
                return default(T);
            }
            using (var reader = new StringReader(text))
            {
                // The serializer is made for T, so the cast matches the type the XML was read as.
                return (T)new XmlSerializer(typeof(T)).Deserialize(reader);
            }
        }
    }
}
