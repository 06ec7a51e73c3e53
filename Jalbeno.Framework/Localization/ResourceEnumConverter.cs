using System;
using System.ComponentModel;
using System.Globalization;
using System.Resources;

namespace Jalbeno.Framework.Localization
{
    /// <summary>
    /// Shows enum values by the resource "EnumType_Value", else by their name.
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
            if (destinationType == typeof(string) && value != null && value.GetType() == EnumType)
            {
                return m_resourceManager.GetString(EnumType.Name + "_" + value, culture) ?? value.ToString();
            }
            return base.ConvertTo(context, culture, value, destinationType);
        }
    }
}
