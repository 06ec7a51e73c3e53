using System;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;
using Jalbeno.Framework.Converter.Interfaces;

namespace Jalbeno.Core.FieldConverter.ConverterFieldSettings.Base
{
    /// <summary>
    /// Settings of a converter field; as XML the settings object is written with its type, so it is read back as that
    /// type.
    /// </summary>
    public abstract class ConverterFieldSettingBase : IConverterFieldSetting, IXmlSerializable
    {
        public object Settings { get; set; }

        public XmlSchema GetSchema() => null;

        public void ReadXml(XmlReader reader)
        {
            var typeName = reader.GetAttribute("type");
            if (reader.IsEmptyElement || typeName == null)
            {
                reader.Skip();
                return;
            }
            reader.ReadStartElement();
            reader.MoveToContent();
            Settings = new XmlSerializer(Type.GetType(typeName, true)).Deserialize(reader);
            reader.MoveToContent();
            reader.ReadEndElement();
        }

        public void WriteXml(XmlWriter writer)
        {
            if (Settings == null)
                return;
            writer.WriteAttributeString("type", Settings.GetType().AssemblyQualifiedName);
            new XmlSerializer(Settings.GetType()).Serialize(writer, Settings);
        }
    }
}
