using System;
using System.ComponentModel;
using System.Globalization;

namespace Jalbeno.Framework.Forms.Extensions
{
    /// <summary>
    /// Shows enum values by their name, with the words of a camel-cased name separated.
    /// </summary>
    public class LocalizedEnumConverter : EnumConverter
    {
        public LocalizedEnumConverter(Type type)
            : base(type)
        {
        }

        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            if (destinationType == typeof(string) && value != null && value.GetType().IsEnum)
            {
                return System.Text.RegularExpressions.Regex.Replace(value.ToString(), "(?<=[a-z])([A-Z])", " $1");
            }
            return base.ConvertTo(context, culture, value, destinationType);
        }
    }
}
