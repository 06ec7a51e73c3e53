using System;
using System.ComponentModel;
using System.Reflection;

namespace Jalbeno.Framework.Enums
{
    public static class EnumExtensions
    {
        /// <summary>
        /// The value's Description attribute, else its name.
        /// </summary>
        public static string ConvertToString(this Enum value)
        {
            var field = value.GetType().GetField(value.ToString());
            var description = field?.GetCustomAttribute<DescriptionAttribute>();
            return description?.Description ?? value.ToString();
        }
    }
}
