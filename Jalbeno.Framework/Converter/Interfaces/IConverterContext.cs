using System.Globalization;

namespace Jalbeno.Framework.Converter.Interfaces
{
    /// <summary>
    /// What converters format values with.
    /// </summary>
    public interface IConverterContext
    {
        CultureInfo Culture { get; }
    }
}
