/*
 * A converter with no records, no field names and no regions. GetValue returns the constructor's
 * text for any name, or null with the parameterless constructor. EvaluateString returns its input
 * unchanged.
 */
using System;
using System.Collections.Generic;
using Jalbeno.Framework.Converter.Interfaces;

namespace Jalbeno.Core.FieldConverter
{
    /// <summary>
    /// A converter without records or fields: every field is empty.
    /// </summary>
    public class EmptyConverter : IConverter
    {
        private readonly string m_text;

        public EmptyConverter()
        {
        }

        /// <summary>
        /// Every field gives the text.
        /// </summary>
        public EmptyConverter(string text)
        {
            m_text = text;
        }

        /// <summary>
        /// Always false, so a data source over this converter yields no records. Reset has no
        /// position to clear.
        /// </summary>
        public bool MoveNext() => false;

        public IList<string> FieldNames { get; } = new List<string>();

        public object GetValue(string fieldName) => m_text;

        public IDictionary<string, IConverter> Regions { get; } = new Dictionary<string, IConverter>();

        public string EvaluateString(string text) => text;

        public string FieldNamePrefix => string.Empty;

        public IDictionary<string, Func<IConverter>> GetChildConverter() => null;

        public void Reset()
        {
        }
    }
}
