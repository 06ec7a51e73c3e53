using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Jalbeno.Core.Properties;
using Jalbeno.DataClasses.Formulas;

namespace Jalbeno.Core.Forms.Disposition
{
    /// <summary>
    /// Lets the user check the sum columns of a department, on screen or for the web.
    /// </summary>
    public class SelectSumColumnsDialog : Form
    {
        /// <summary>
        /// Lets the user check sum columns, whose Selected flags are written back only on OK.
        /// </summary>
        private readonly CheckedListBox m_sums = new CheckedListBox { Dock = DockStyle.Fill, CheckOnClick = true };

        public SelectSumColumnsDialog()
        {
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new System.Drawing.Size(360, 300);
            var btnOK = new Button { Text = Resources.Dialog_OK, DialogResult = DialogResult.OK, Dock = DockStyle.Right };
            var btnCancel = new Button { Text = Resources.Dialog_Cancel, DialogResult = DialogResult.Cancel, Dock = DockStyle.Right };
            btnOK.Click += btnOK_Click;
            var buttons = new Panel { Dock = DockStyle.Bottom, Height = 30 };
            buttons.Controls.Add(btnOK);
            buttons.Controls.Add(btnCancel);
            Controls.Add(m_sums);
            Controls.Add(buttons);
            AcceptButton = btnOK;
            CancelButton = btnCancel;
        }

        public List<FormulaSelectionFormula> Sums { get; set; } = new List<FormulaSelectionFormula>();

        public bool Web { get; set; }

        /// <summary>
        /// Sums and Web must be set before the dialog is shown, because later changes are not
        /// displayed.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            Text = Web ? "Web sum columns" : "Sum columns";
            foreach (var sum in Sums)
            {
                // Items are added in the order of Sums, and btnOK_Click relies on that order.
                m_sums.Items.Add(sum.FormulaConfiguration, sum.Selected);
            }
        }

        /// <summary>
        /// Item i belongs to Sums[i], so Sums must not change while the dialog is open. Cancel
        /// leaves every Selected flag as it was.
        /// </summary>
        private void btnOK_Click(object sender, EventArgs e)
        {
            for (int i = 0; i < Sums.Count; i++)
            {
                Sums[i].Selected = m_sums.GetItemChecked(i);
            }
        }
    }
}
