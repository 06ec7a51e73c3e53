/*
 * Gives converters the current culture, read again at each access.
 */
using System.Globalization;
using Jalbeno.Framework.Converter.Interfaces;

namespace Jalbeno.Framework.Converter
{
    public class ConverterContext : IConverterContext
    {
        public CultureInfo Culture => CultureInfo.CurrentCulture;
    }
}
