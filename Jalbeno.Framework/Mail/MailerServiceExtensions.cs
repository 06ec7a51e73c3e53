using System;
using System.Text.RegularExpressions;
using Jalbeno.Framework.Converter.Interfaces;

namespace Jalbeno.Framework.Mail
{
    public static class MailerServiceExtensions
    {
        private static readonly Regex FieldPattern = new Regex(@"\{(?<name>[^{}:]+)(:(?<format>[^{}]*))?\}");

        /// <summary>
        /// Replaces each field {prefix.name} or {prefix.name:format} in the template by the converter's
        /// value (formatted when it can be); a field of the converter without value becomes empty text, fields the
        /// converter does not know stay as they are.
        /// </summary>
        public static string GenerateMailText(IConverter converter, string template)
        {
            if (string.IsNullOrEmpty(template))
            {
                return template;
            }
            return FieldPattern.Replace(template, m =>
            {
                var value = converter.GetValue(m.Groups["name"].Value);
                var format = m.Groups["format"].Value;
                if (value == null)
                {
                    return (converter as IFieldConverter)?.GetConverterField(m.Groups["name"].Value) != null ? string.Empty : m.Value;
                }
                return value is IFormattable formattable && !string.IsNullOrEmpty(format) ? formattable.ToString(format, null) : Convert.ToString(value);
            });
        }
    }
}
