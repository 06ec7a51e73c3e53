using System;
using Jalbeno.Framework.Converter.Interfaces;

namespace Jalbeno.Core.FieldConverter.ConverterFields
{
    /// <summary>
    /// A field whose value a function gives from the data object and the format.
    /// </summary>
    public class DynamicConverterField<T> : IConverterField
    {
        private readonly Func<T, string, string> m_getValue;

        public DynamicConverterField(string name, string description, Func<T, string, string> getValue)
        {
            Name = name;
            Description = description;
            m_getValue = getValue;
        }

        public string Name { get; }

        public string Description { get; }

        public string GetValue(object data, string format)
        {
            return m_getValue((T)data, format);
        }
    }
}
