using System;
using System.Collections.Generic;
using System.Linq;
using Jalbeno.Framework.Converter.Interfaces;
using Jalbeno.Framework.Mail;

namespace Jalbeno.Core.FieldConverter
{
    /// <summary>
    /// A converter over one data object: its own fields by name, and sub converters by a name prefix
    /// (e.g. "Department.") for the fields of related objects.
    /// </summary>
    public abstract class FieldConverterBase<T> : IFieldConverter
    {
        protected FieldConverterBase(T data)
        {
            Data = data;
        }

        public T Data { get; }

        public abstract string FieldNamePrefix { get; }

        public abstract Dictionary<string, IConverterField> Fields { get; }

        public virtual Dictionary<string, Func<T, IFieldConverter>> SubConverter => new Dictionary<string, Func<T, IFieldConverter>>();

        public string GetValue(string fieldName, string format)
        {
            if (Fields.TryGetValue(fieldName, out var field) ||
                (field = Fields.Values.FirstOrDefault(f => string.Equals(f.Name, fieldName, StringComparison.OrdinalIgnoreCase))) != null)
            {
                return field.GetValue(Data, format);
            }
            foreach (var sub in SubConverter)
            {
                if (fieldName.StartsWith(sub.Key, StringComparison.OrdinalIgnoreCase))
                {
                    return sub.Value(Data).GetValue(fieldName.Substring(sub.Key.Length), format);
                }
            }
            return null;
        }

        private bool m_read;

        public bool MoveNext()
        {
            var result = !m_read;
            m_read = true;
            return result;
        }

        public IList<string> FieldNames => Fields.Keys.ToList();

        public object GetValue(string fieldName) => GetValue(fieldName, null);

        public IDictionary<string, IConverter> Regions => new Dictionary<string, IConverter>();

        public string EvaluateString(string text) => MailerServiceExtensions.GenerateMailText(this, text);
    }
}
