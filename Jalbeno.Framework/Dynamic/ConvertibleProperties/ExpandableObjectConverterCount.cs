using System;
using System.Collections;
using System.ComponentModel;
using System.Globalization;

namespace Jalbeno.Framework.Dynamic.ConvertibleProperties
{
    /// <summary>
    /// Shows a collection in a property grid by the number of its entries.
    /// </summary>
    public class ExpandableObjectConverterCount : ExpandableObjectConverter
    {
        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            if (destinationType == typeof(string) && value is ICollection collection)
                return collection.Count.ToString(culture);
            return base.ConvertTo(context, culture, value, destinationType);
        }
    }
}
