using System;
using Jalbeno.Framework.Converter.Interfaces;

namespace Jalbeno.Core.FieldConverter.ConverterFields
{
    /// <summary>
    /// A date field, formatted with the field's format or else the default format.
    /// </summary>
    public class DynamicDateTimeConverterField<T> : IConverterField
    {
        private readonly Func<T, DateTime> m_getValue;
        private readonly string m_defaultFormat;

        public DynamicDateTimeConverterField(string name, string description, Func<T, DateTime> getValue, string defaultFormat)
        {
            Name = name;
            Description = description;
            m_getValue = getValue;
            m_defaultFormat = defaultFormat;
        }

        public string Name { get; }

        public string Description { get; }

        public string GetValue(object data, string format)
        {
            return m_getValue((T)data).ToString(string.IsNullOrEmpty(format) ? m_defaultFormat : format);
        }
    }
}
