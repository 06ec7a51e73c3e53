/*
 * A property-grid editor that drops down a CheckedListBox with one entry per value of T. An entry
 * is checked when the current list holds that value, and the checked values come back as a new
 * List<T>.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Design;
using System.Linq;
using System.Windows.Forms;
using System.Windows.Forms.Design;

namespace Jalbeno.Framework.Forms
{
    /// <summary>
    /// Edits a list of values of the enum T in a property grid: a drop-down list with a check box per value.
    /// </summary>
    public class GenericEnumListUIEditor<T> : UITypeEditor where T : struct
    {
        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {
            return UITypeEditorEditStyle.DropDown;
        }

        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            var editorService = (IWindowsFormsEditorService)provider?.GetService(typeof(IWindowsFormsEditorService));
            // Without the editor service there is no drop-down to show, so the value comes back
            // unchanged.
            if (editorService == null)
                return value;
            // A value that is not an IEnumerable<T>, null included, starts with nothing checked.
            var selected = (value as IEnumerable<T>)?.ToList() ?? new List<T>();
            using (var list = new CheckedListBox { CheckOnClick = true, BorderStyle = BorderStyle.None })
            {
                foreach (T item in Enum.GetValues(typeof(T)))
                    list.Items.Add(item, selected.Contains(item));
                // Blocks until the drop-down closes; the checked items are then read in list
                // order.
                editorService.DropDownControl(list);
                return list.CheckedItems.Cast<T>().ToList();
            }
        }
    }
}
