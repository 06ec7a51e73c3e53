namespace Jalbeno.Framework.Converter.Interfaces
{
    /// <summary>
    /// A converter whose fields can be looked up by their path.
    /// </summary>
    public interface IFieldConverter : IConverter
    {
        IConverterField GetConverterField(string path);
    }
}
