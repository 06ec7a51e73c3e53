/*
 * A base for converters that moves a cursor over a list of records taken once at construction. The
 * index starts at -1, before the first record, and only MoveNext advances it. Reset returns it to
 * -1. Subclasses read Current to answer FieldNames and GetValue. EvaluateString relies on
 * GetValue, so it needs a current record.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Jalbeno.Framework.Converter.Interfaces;

namespace Jalbeno.Framework.Converter
{
    /// <summary>
    /// A converter over a list of records, each giving its fields by name.
    /// </summary>
    public abstract class ConverterBase<T> : IConverter
    {
        private readonly IList<T> m_records;
        private int m_index = -1;

        protected ConverterBase(IEnumerable<T> records)
        {
            // The records are copied into a list here, so later changes to the source sequence are
            // not seen.
            m_records = records.ToList();
        }

        /// <summary>
        /// Before the first MoveNext or after a Reset, the index -1 makes this throw.
        /// </summary>
        protected T Current => m_records[m_index];

        public bool MoveNext()
        {
            // Example with 2 records: -1→0 true, 0→1 true, and the next call returns false with
            // the index left at 1.
            if (m_index + 1 >= m_records.Count)
            {
                return false;
            }
            m_index++;
            return true;
        }

        public abstract IList<string> FieldNames { get; }

        public abstract object GetValue(string fieldName);

        /// <summary>
        /// A new empty dictionary on every call.
        /// </summary>
        public virtual IDictionary<string, IConverter> Regions => new Dictionary<string, IConverter>();

        public virtual string FieldNamePrefix => string.Empty;

        public virtual IDictionary<string, Func<IConverter>> GetChildConverter() => null;

        public void Reset()
        {
            m_index = -1;
        }

        public string EvaluateString(string text)
        {
            foreach (var name in FieldNames)
            {
                var value = GetValue(name);
                // Placeholders are matched by ordinal, case-sensitive replace. With Name "Ann",
                // "Hi {Name}" becomes "Hi Ann". Dates are written as yyyy-MM-dd, and a null value
                // gives an empty string.
                text = text.Replace("{" + name + "}", value is DateTime date ? date.ToString("yyyy-MM-dd") : Convert.ToString(value));
            }
            return text;
        }
    }
}
