using System.Collections.Generic;
using Jalbeno.Framework.Converter.Interfaces;

namespace Jalbeno.Core.FieldConverter
{
    /// <summary>
    /// Gives the same text for every field.
    /// </summary>
    public class EmptyConverter : IFieldConverter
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

        public bool MoveNext() => false;

        public IList<string> FieldNames => new List<string>();

        public object GetValue(string fieldName) => m_text;

        public IDictionary<string, IConverter> Regions => new Dictionary<string, IConverter>();

        public string EvaluateString(string text) => text;
    }
}
