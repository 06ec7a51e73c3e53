/*
 * Formats a DateTime that a delegate reads from the record. The column's
 * DynamicDateTimeConverterFieldSetting format is used when it is non-empty; otherwise the
 * constructor's format applies.
 */
using System;
using System.Collections.Generic;
using Jalbeno.Core.FieldConverter.ConverterFieldSettings;
using Jalbeno.Core.FieldConverter.ConverterFields.Base;
using Jalbeno.Framework.Converter.Interfaces;

namespace Jalbeno.Core.FieldConverter.ConverterFields
{
    /// <summary>
    /// A date of the record, written in the format of the column's settings, else in the field's own format.
    /// </summary>
    public class DynamicDateTimeConverterField<T> : ConverterFieldBase<T>
    {
        private readonly Func<T, DateTime> m_value;
        private readonly string m_format;

        public DynamicDateTimeConverterField(string name, string description, Func<T, DateTime> value, string format)
        {
            Name = name;
            Description = description;
            m_value = value;
            m_format = format;
        }

        public override string Name { get; }

        public override string Description { get; }

        /// <summary>
        /// Tells ConverterBase which type to deserialize the column's settings text into.
        /// </summary>
        public override Type SettingsType => typeof(DynamicDateTimeConverterFieldSetting);

        public override string GetValue(T data, IConverterFieldSetting parameter, IDictionary<string, object> settingsDictionary)
        {
            // A null setting, a setting of another type or a null inner setting all yield a null
            // format.
            var format = (parameter as DynamicDateTimeConverterFieldSetting)?.XmlSetting?.DateTimeFormat;
            // Example: settings format "yyyy" writes only the year. A null or empty settings
            // format falls back to m_format.
            return m_value(data).ToString(string.IsNullOrEmpty(format) ? m_format : format);
        }
    }
}
