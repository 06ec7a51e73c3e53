using System;
using System.ComponentModel;
using System.Reflection;

namespace Jalbeno.Framework.Enums
{
    public static class EnumExtensions
    {
        /// <summary>
        /// The text of the converter the enum names (e.g. a localized one), else the value's Description attribute,
        /// else its name.
        /// </summary>
        public static string ConvertToString(this Enum value)
        {
            if (value.GetType().GetCustomAttribute<TypeConverterAttribute>() != null)
            {
                return TypeDescriptor.GetConverter(value.GetType()).ConvertToString(value);
            }
            var field = value.GetType().GetField(value.ToString());
            var description = field?.GetCustomAttribute<DescriptionAttribute>();
            return description?.Description ?? value.ToString();
        }
    }
}
