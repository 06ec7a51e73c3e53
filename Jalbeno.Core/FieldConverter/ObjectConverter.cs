using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Jalbeno.Framework.Converter.Interfaces;

namespace Jalbeno.Core.FieldConverter
{
    /// <summary>
    /// Fills "[Field]" in a text with the current record's value of that property ("[Resource.Code]" follows the
    /// path); a field the record does not have stays as it is.
    /// </summary>
    public class ObjectConverter<T> : IConverter
    {
        private static readonly Regex FieldRegex = new Regex(@"\[([^\[\]]+)\]");
        private readonly IList<T> m_records;
        private int m_index = -1;

        public ObjectConverter(IList<T> records)
        {
            m_records = records;
        }

        public T Current => m_index >= 0 && m_index < m_records.Count ? m_records[m_index] : default(T);

        public IList<string> FieldNames { get; } = typeof(T).GetProperties().Select(p => p.Name).ToList();

        public object GetValue(string fieldName) => FindProperty(typeof(T), fieldName)?.GetValue(Current);

        public IDictionary<string, IConverter> Regions { get; } = new Dictionary<string, IConverter>();

        public bool MoveNext()
        {
            m_index++;
            return m_index < m_records.Count;
        }

        public string FieldNamePrefix => string.Empty;

        public IDictionary<string, System.Func<IConverter>> GetChildConverter() => null;

        public void Reset()
        {
            m_index = -1;
        }

        /// <summary>
        /// Fills the fields of the first record into the text.
        /// </summary>
        public string EvaluateWith(string format)
        {
            m_index = 0;
            return EvaluateString(format);
        }

        public string EvaluateString(string format)
        {
            if (string.IsNullOrEmpty(format))
                return format;

            return FieldRegex.Replace(format, m => TryGetValue(m.Groups[1].Value, out var value) ? value : m.Value);
        }

        private bool TryGetValue(string path, out string value)
        {
            object current = Current;
            value = string.Empty;
            foreach (var name in path.Split('.'))
            {
                // A path through an empty reference gives an empty text.
                if (current == null)
                    return Current != null;

                var property = FindProperty(current.GetType(), name.Trim());
                if (property == null)
                    return false;
                current = property.GetValue(current);
            }

            value = current?.ToString() ?? string.Empty;
            return true;
        }

        /// <summary>
        /// The property of the most derived class that declares the name, so a property hidden by "new" is not found.
        /// </summary>
        private static System.Reflection.PropertyInfo FindProperty(System.Type type, string name)
        {
            for (var t = type; t != null; t = t.BaseType)
            {
                var property = t.GetProperty(name, System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.IgnoreCase | System.Reflection.BindingFlags.DeclaredOnly);
                if (property != null)
                    return property;
            }
            return null;
        }
    }
}
