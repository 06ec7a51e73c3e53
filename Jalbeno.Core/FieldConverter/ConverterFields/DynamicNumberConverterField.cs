/*
 * Formats a nullable number that a delegate reads from the record. The column's
 * DynamicNumberConverterFieldSettings can supply the format and the culture. A format missing from
 * the settings falls back to the constructor's format, and a missing number gives an empty text.
 */
using System;
using System.Collections.Generic;
using Jalbeno.Core.FieldConverter.ConverterFieldSettings;
using Jalbeno.Core.FieldConverter.ConverterFields.Base;
using Jalbeno.Framework.Converter.Interfaces;

namespace Jalbeno.Core.FieldConverter.ConverterFields
{
    /// <summary>
    /// A number of the record, written in the format of the column's settings, else in the field's own format; no
    /// number gives an empty text.
    /// </summary>
    public class DynamicNumberConverterField<T> : ConverterFieldBase<T>
    {
        private readonly Func<T, double?> m_value;
        private readonly string m_format;

        public DynamicNumberConverterField(string name, string description, Func<T, double?> value, string format = null)
        {
            Name = name;
            Description = description;
            m_value = value;
            m_format = format;
        }

        public override string Name { get; }

        public override string Description { get; }

        public override Type SettingsType => typeof(DynamicNumberConverterFieldSettings);

        public override string GetValue(T data, IConverterFieldSetting parameter, IDictionary<string, object> settingsDictionary)
        {
            var value = m_value(data);
            // Empty rather than null, so ConverterBase's default value is not substituted for a
            // missing number.
            if (value == null)
                return string.Empty;
            var setting = (parameter as DynamicNumberConverterFieldSettings)?.XmlSetting;
            // If both formats are null or empty, double.ToString uses the general format "G".
            var format = string.IsNullOrEmpty(setting?.Format) ? m_format : setting.Format;
            // Example: 3.5 with Format "F2" and no Culture gives "3.50", using the current
            // culture's decimal separator. With a Culture set, that culture is the format
            // provider.
            return setting?.Culture != null ? value.Value.ToString(format, setting.Culture) : value.Value.ToString(format);
        }
    }
}
