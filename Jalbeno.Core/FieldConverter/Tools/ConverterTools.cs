/*
 * Provides one shared settings serializer service, created once when the class is first used.
 */
using Jalbeno.Framework.Converter;
using Jalbeno.Framework.Converter.Interfaces;

namespace Jalbeno.Core.FieldConverter.Tools
{
    public static class ConverterTools
    {
        public static IConverterFieldSettingsSerializerService ConverterFieldSettingsSerializerService { get; } = new ConverterFieldSettingsSerializerService();
    }
}
