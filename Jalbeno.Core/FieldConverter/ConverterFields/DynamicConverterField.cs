using System;
using System.Collections.Generic;
using Jalbeno.Core.FieldConverter.ConverterFields.Base;
using Jalbeno.Framework.Converter.Interfaces;

namespace Jalbeno.Core.FieldConverter.ConverterFields
{
    /// <summary>
    /// A field whose value a function gives from the data object and the format (none: null).
    /// </summary>
    public class DynamicConverterField<T> : ConverterFieldBase<T>
    {
        private readonly Func<T, string, string> m_getValue;

        public DynamicConverterField(string name, string description, Func<T, string, string> getValue)
        {
            Name = name;
            Description = description;
            m_getValue = getValue;
        }

        public override string Name { get; }

        public override string Description { get; }

        public override string GetValue(T data, IConverterFieldSetting parameter, IDictionary<string, object> settingsDictionary)
        {
            return m_getValue(data, null);
        }
    }
}
