namespace Jalbeno.Framework.Converter
{
    /// <summary>
    /// Creates no further converters: the regions come from the converter itself.
    /// </summary>
    public class NoOpConverterFactory
    {
    }
}
