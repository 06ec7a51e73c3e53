/*
 * A fixed-size dialog that lists the given items under a description text and hands back the item
 * the user selected, typed as T.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace Jalbeno.Core.Forms
{
    /// <summary>
    /// Lets the user pick one item of a list.
    /// </summary>
    public class frmListSettings<T> : Form where T : class
    {
        private readonly Label m_description = new Label { Dock = DockStyle.Top, Height = 36 };
        private readonly ListBox m_items = new ListBox { Dock = DockStyle.Fill };

        public frmListSettings(IEnumerable<T> items)
        {
            Size = new System.Drawing.Size(360, 320);
            // Items are stored as plain objects; SelectedItem casts them back to T.
            m_items.Items.AddRange(items.Cast<object>().ToArray());
            var ok = new Button { Text = "OK", DialogResult = DialogResult.OK, Dock = DockStyle.Bottom };
            // Docked controls added later are laid out first, so the top label and bottom button
            // take their space before the filled list gets the rest.
            Controls.Add(m_items);
            Controls.Add(m_description);
            Controls.Add(ok);
            AcceptButton = ok;
        }

        public string Caption { get; set; }

        public string Description
        {
            get => m_description.Text;
            set => m_description.Text = value;
        }

        public T SelectedItem
        {
            // Null when nothing is selected.
            get => m_items.SelectedItem as T;
            set => m_items.SelectedItem = value;
        }
    }
}
