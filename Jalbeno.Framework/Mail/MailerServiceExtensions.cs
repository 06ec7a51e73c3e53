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
        /// value; fields the converter does not know stay as they are.
        /// </summary>
        public static string GenerateMailText(IFieldConverter converter, string template)
        {
            if (string.IsNullOrEmpty(template))
            {
                return template;
            }
            return FieldPattern.Replace(template, m =>
            {
                var name = m.Groups["name"].Value;
                if (name.StartsWith(converter.FieldNamePrefix, StringComparison.OrdinalIgnoreCase))
                {
                    name = name.Substring(converter.FieldNamePrefix.Length);
                }
                return converter.GetValue(name, m.Groups["format"].Value) ?? m.Value;
            });
        }
    }
}
