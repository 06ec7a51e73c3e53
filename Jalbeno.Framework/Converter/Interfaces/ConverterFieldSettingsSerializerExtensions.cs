/*
 * Turns a converter field's settings object into XML text and back with XmlSerializer for the
 * given type. The two methods round-trip as long as the same type is passed to both.
 */
using System;
using System.IO;
using System.Xml.Serialization;

namespace Jalbeno.Framework.Converter.Interfaces
{
    /// <summary>
    /// Writes and reads the settings of a converter field as XML of the settings type.
    /// </summary>
    public static class ConverterFieldSettingsSerializerExtensions
    {
        public static string GetSettingsString(this IConverterFieldSettingsSerializerService service, object settings, Type type)
        {
            // No settings give null text, and GetSettingsObject turns null text back into a
            // default instance, not into null.
            if (settings == null)
                return null;
            var writer = new StringWriter();
            new XmlSerializer(type).Serialize(writer, settings);
            return writer.ToString();
        }

        public static object GetSettingsObject(this IConverterFieldSettingsSerializerService service, string text, Type type)
        {
            // Null or empty text gives a new instance built by the type's parameterless
            // constructor.
            if (string.IsNullOrEmpty(text))
                return Activator.CreateInstance(type);
            // Malformed XML, or XML that does not fit the type, throws InvalidOperationException.
            return new XmlSerializer(type).Deserialize(new StringReader(text));
        }
    }
}
