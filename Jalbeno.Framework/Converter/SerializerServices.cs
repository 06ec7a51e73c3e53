/*
 * Three serializer services add nothing to the XML serializer service they derive from; each only
 * offers it under its own interface.
 */
using Jalbeno.Framework.Converter.Interfaces;

namespace Jalbeno.Framework.Converter
{
    public class ConverterFieldSettingsSerializerService : XmlSerializerService, IConverterFieldSettingsSerializerService
    {
    }

    public class ConverterConditionSerializerService : XmlSerializerService, IConverterConditionSerializerService
    {
    }

    public class PointInTimeSerializerService : XmlSerializerService, IPointInTimeSerializerService
    {
    }
}
