using Jalbeno.Framework.Interfaces;

namespace Jalbeno.Framework.Converter.Interfaces
{
    /// <summary>
    /// Serializes the settings of converter fields.
    /// </summary>
    public interface IConverterFieldSettingsSerializerService : ISerializerService
    {
    }

    /// <summary>
    /// Serializes converter conditions.
    /// </summary>
    public interface IConverterConditionSerializerService : ISerializerService
    {
    }

    /// <summary>
    /// Serializes points in time.
    /// </summary>
    public interface IPointInTimeSerializerService : ISerializerService
    {
    }
}
