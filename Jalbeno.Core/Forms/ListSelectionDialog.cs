/*
 * Shows a top-most dialog around a list box, and through Select returns the items the user picked.
 * Select hands the typed items to the constructor as objects, shows the dialog modally and, on OK,
 * casts the selected items back to T. The dialog is disposed afterwards whatever the result.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Jalbeno.Core.Properties;

namespace Jalbeno.Core.Forms
{
    /// <summary>
    /// Lets the user pick one or several items of a list. It stays on top, as it may be opened for another program.
    /// </summary>
    public class ListSelectionDialog : Form
    {
        public readonly ListBox lstItems;
        public readonly Button btnOK;
        public readonly Button btnCancel;

        public ListSelectionDialog(string caption, IEnumerable<object> items, bool multiSelect, bool selectAll)
        {
            Text = caption;
            TopMost = true;
            StartPosition = FormStartPosition.CenterScreen;
            ClientSize = new System.Drawing.Size(360, 300);
            lstItems = new ListBox { Dock = DockStyle.Fill, SelectionMode = multiSelect ? SelectionMode.MultiExtended : SelectionMode.One };
            lstItems.Items.AddRange(items.ToArray());
            // Both buttons carry a DialogResult, so clicking either one closes the modal dialog
            // with that result.
            btnOK = new Button { Text = Resources.Dialog_OK, DialogResult = DialogResult.OK, Dock = DockStyle.Right };
            btnCancel = new Button { Text = Resources.Dialog_Cancel, DialogResult = DialogResult.Cancel, Dock = DockStyle.Right };
            var buttons = new Panel { Dock = DockStyle.Bottom, Height = 30 };
            buttons.Controls.Add(btnOK);
            buttons.Controls.Add(btnCancel);
            Controls.Add(lstItems);
            Controls.Add(buttons);
            AcceptButton = btnOK;
            CancelButton = btnCancel;
            // Selecting all works only with multi-select. Otherwise the first item is preselected,
            // and an empty list leaves nothing selected.
            if (selectAll && multiSelect)
            {
                for (int i = 0; i < lstItems.Items.Count; i++)
                {
                    lstItems.SetSelected(i, true);
                }
            }
            else if (lstItems.Items.Count > 0)
            {
                lstItems.SelectedIndex = 0;
            }
        }

        /// <summary>
        /// The items the user picked; null when canceled.
        /// </summary>
        public static List<T> Select<T>(string caption, IEnumerable<T> items, bool multiSelect, bool selectAll = false)
        {
            using (var dialog = new ListSelectionDialog(caption, items.Cast<object>(), multiSelect, selectAll))
            {
                // The selection is read before the using block disposes the dialog; OK with
                // nothing selected gives an empty list, not null.
                return dialog.ShowDialog() == DialogResult.OK ? dialog.lstItems.SelectedItems.Cast<T>().ToList() : null;
            }
        }
    }
}
