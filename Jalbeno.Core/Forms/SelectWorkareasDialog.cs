/*
 * Shows a modal dialog that lists a department's work areas as check boxes, with the already
 * selected ones checked, and returns the checked ones. The static ShowWorkareasDialog is the only
 * way in: it builds the dialog and shows it. OK becomes a succeeded result holding the checked
 * items, and any other close becomes a cancelled result; the dialog is disposed either way.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Jalbeno.Core.Properties;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.DataClasses.Perso;
using Jalbeno.Framework;

namespace Jalbeno.Core.Forms
{
    /// <summary>
    /// Lets the user check the work areas of a department that a view shows.
    /// </summary>
    public class SelectWorkareasDialog : Form
    {
        private readonly CheckedListBox m_list = new CheckedListBox { Dock = DockStyle.Fill, CheckOnClick = true };

        private SelectWorkareasDialog(ts_DataDepartment department, IEnumerable<ts_DataWorkArea> selected, string caption, string selectorCaption, string description)
        {
            Text = caption;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new System.Drawing.Size(360, 340);
            // Matches the selected work areas by WorkAreaId rather than by reference, so objects
            // loaded separately still check their entry. A null selection checks none.
            var selectedIds = new HashSet<int>((selected ?? Enumerable.Empty<ts_DataWorkArea>()).Select(w => w.WorkAreaId));
            foreach (var workArea in department.WorkAreas.OrderBy(w => w.Sort).ThenBy(w => w.Name))
            {
                m_list.Items.Add(workArea, selectedIds.Contains(workArea.WorkAreaId));
            }
            var header = new Label { Dock = DockStyle.Top, Height = 40, Text = selectorCaption + "\n" + description };
            var ok = new Button { Text = Resources.Dialog_OK, DialogResult = DialogResult.OK, Dock = DockStyle.Right };
            var cancel = new Button { Text = Resources.Dialog_Cancel, DialogResult = DialogResult.Cancel, Dock = DockStyle.Right };
            var buttons = new Panel { Dock = DockStyle.Bottom, Height = 30 };
            buttons.Controls.Add(ok);
            buttons.Controls.Add(cancel);
            // The filling list is added first, then the top header and the bottom buttons.
            // WinForms docks later-added controls first, so the header and buttons take their
            // space and the list fills the rest.
            Controls.Add(m_list);
            Controls.Add(header);
            Controls.Add(buttons);
            AcceptButton = ok;
            CancelButton = cancel;
        }

        /// <summary>
        /// The checked work areas; none checked means all.
        /// </summary>
        public static OperationResult<List<ts_DataWorkArea>> ShowWorkareasDialog(ts_DataDepartment department, IEnumerable<ts_DataWorkArea> selected, string caption,
            string selectorCaption, string description)
        {
            using (var dialog = new SelectWorkareasDialog(department, selected, caption, selectorCaption, description))
            {
                return dialog.ShowDialog() == DialogResult.OK
                           ? OperationResult.Succeeded(dialog.m_list.CheckedItems.Cast<ts_DataWorkArea>().ToList())
                           : OperationResult.Canceled<List<ts_DataWorkArea>>();
            }
        }
    }
}
