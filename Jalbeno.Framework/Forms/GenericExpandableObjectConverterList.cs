/*
 * A type converter for a list in a property grid. ConvertTo writes the items joined by ", ", and
 * GetProperties returns one read-only row per item, named by its index. Each row is an
 * ItemDescriptor holding the item as it was when the properties were built.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Globalization;
using System.Linq;

namespace Jalbeno.Framework.Forms
{
    /// <summary>
    /// Shows a list of T in a property grid as its items, joined by commas, and expands it to one row per item.
    /// </summary>
    public class GenericExpandableObjectConverterList<T> : ExpandableObjectConverter
    {
        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            // Any IEnumerable qualifies: a list of 1, 2 and 3 reads as "1, 2, 3", and an empty
            // list gives an empty string.
            if (destinationType == typeof(string) && value is IEnumerable items)
                return string.Join(", ", items.Cast<object>());
            return base.ConvertTo(context, culture, value, destinationType);
        }

        public override PropertyDescriptorCollection GetProperties(ITypeDescriptorContext context, object value, Attribute[] attributes)
        {
            var items = (value as IEnumerable)?.Cast<object>().ToList();
            // A value that is not enumerable, null included, falls back to the base converter's
            // properties.
            if (items == null)
                return base.GetProperties(context, value, attributes);
            return new PropertyDescriptorCollection(items.Select((item, index) => (PropertyDescriptor)new ItemDescriptor(index, item)).ToArray());
        }

        private class ItemDescriptor : PropertyDescriptor
        {
            private readonly object m_item;

            /// <summary>
            /// Rows are named "[0]", "[1]" and so on, in enumeration order.
            /// </summary>
            public ItemDescriptor(int index, object item) : base("[" + index + "]", null)
            {
                m_item = item;
            }

            public override Type ComponentType => typeof(IList);
            public override bool IsReadOnly => true;
            public override Type PropertyType => typeof(T);
            public override bool CanResetValue(object component) => false;
            /// <summary>
            /// Returns the captured item whatever component is passed, so the row shows the value
            /// from when GetProperties ran.
            /// </summary>
            public override object GetValue(object component) => m_item;
            public override void ResetValue(object component) { }
            /// <summary>
            /// Writes are ignored; together with IsReadOnly, this means the rows cannot be edited.
            /// </summary>
            public override void SetValue(object component, object value) { }
            public override bool ShouldSerializeValue(object component) => false;
        }
    }
}
