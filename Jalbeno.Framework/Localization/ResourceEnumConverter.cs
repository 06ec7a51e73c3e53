/*
 * Both directions use GetText; texts it does not produce and non-enum conversions go to the
 * EnumConverter base.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Resources;

namespace Jalbeno.Framework.Localization
{
    /// <summary>
    /// Shows enum values with the text of the resource key "EnumType_Value", and reads such a text back.
    /// </summary>
    public class ResourceEnumConverter : EnumConverter
    {
        private readonly ResourceManager m_resourceManager;

        public ResourceEnumConverter(Type type, ResourceManager resourceManager)
            : base(type)
        {
            m_resourceManager = resourceManager;
        }

        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            // Only values of exactly the converter's enum type are translated; other values and
            // targets go to the base.
            if (destinationType == typeof(string) && value != null && value.GetType() == EnumType)
            {
                return GetText(value, culture);
            }
            return base.ConvertTo(context, culture, value, destinationType);
        }

        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            if (value is string text)
            {
                // Tries each value's text in the given culture and takes the first equal one, so
                // two values with the same text read back as the earlier.
                var match = Enum.GetValues(EnumType).Cast<object>().FirstOrDefault(v => GetText(v, culture) == text);
                if (match != null)
                {
                    return match;
                }
            }
            return base.ConvertFrom(context, culture, value);
        }

        private string GetText(object value, CultureInfo culture)
        {
            // For value Red of enum Color the key is Color_Red; a missing resource falls back to
            // the value's name.
            return m_resourceManager.GetString(EnumType.Name + "_" + value, culture) ?? value.ToString();
        }
    }
}
