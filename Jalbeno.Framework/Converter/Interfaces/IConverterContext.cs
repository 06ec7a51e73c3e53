namespace Jalbeno.Framework.Converter.Interfaces
{
    /// <summary>
    /// What converters of documents share (the fields, the data source); handed to the document builders.
    /// </summary>
    public interface IConverterContext
    {
    }
}
