namespace Jalbeno.Framework.Converter.Interfaces
{
    /// <summary>
    /// A converter of one object whose fields are named with a prefix and read with a format.
    /// </summary>
    public interface IFieldConverter : IConverter
    {
        string FieldNamePrefix { get; }

        string GetValue(string fieldName, string format);
    }
}
