using Jalbeno.Framework.Converter.Interfaces;

namespace Jalbeno.Core.FieldConverter
{
    /// <summary>
    /// Gives the same text for every field.
    /// </summary>
    public class EmptyConverter : IConverter
    {
        private readonly string m_text;

        public EmptyConverter(string text)
        {
            m_text = text;
        }

        public string FieldNamePrefix => string.Empty;

        public string GetValue(string fieldName, string format)
        {
            return m_text;
        }
    }
}
