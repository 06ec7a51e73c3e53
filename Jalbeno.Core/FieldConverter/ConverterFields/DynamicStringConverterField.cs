/*
 * Returns the text a delegate reads from the record, with null turned into an empty string. It
 * declares no SettingsType, so column settings never reach it.
 */
using System;
using System.Collections.Generic;
using Jalbeno.Core.FieldConverter.ConverterFields.Base;
using Jalbeno.Framework.Converter.Interfaces;

namespace Jalbeno.Core.FieldConverter.ConverterFields
{
    /// <summary>
    /// A text of the record.
    /// </summary>
    public class DynamicStringConverterField<T> : ConverterFieldBase<T>
    {
        private readonly Func<T, string> m_value;

        public DynamicStringConverterField(string name, string description, Func<T, string> value)
        {
            Name = name;
            Description = description;
            m_value = value;
        }

        public override string Name { get; }

        public override string Description { get; }

        public override string GetValue(T data, IConverterFieldSetting parameter, IDictionary<string, object> settingsDictionary)
        {
            // Because null becomes empty, ConverterBase never substitutes its default value for
            // this field.
            return m_value(data) ?? string.Empty;
        }
    }
}
