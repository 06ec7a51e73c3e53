namespace Jalbeno.Framework.Converter.Interfaces
{
    /// <summary>
    /// Goes through records and fills the fields of a text from the current one.
    /// </summary>
    public interface IConverter
    {
        bool MoveNext();

        string EvaluateString(string format);
    }
}
